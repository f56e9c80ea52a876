using System;
using Microsoft.VisualBasic;
using System.Runtime.InteropServices;

namespace CymeFen.FxUtility
{
    [  
     ComClass(ClassId, InterfaceId, EventsId), 
     ClassInterface(ClassInterfaceType.None),
     Guid(ClassId)
    ]
    public class FxGuid : FxGuid._FxGuid
    {
        // These  GUIDs provide the COM identity for this class 
        // and its COM interfaces. If you change them, existing 
        // clients will no longer be able to access the class.
        public const string ClassId = "bcf474c4-4a45-4a21-9fc1-4a25632480cd";
        public const string InterfaceId = "257647e0-f937-4afa-9a84-d40d7f311574";
        public const string EventsId = "1db5e7b8-90f7-4ee6-aed6-e5fcf8bd794c";

        public FxGuid()
        {

        }

        public string NewGuid()
        {
            // The default D format gives 36 lowercase hex characters with hyphens and no braces.
            return (Guid.NewGuid().ToString());
        }

        [Guid(InterfaceId)]
        [ComVisible(true)]
        public interface _FxGuid
        {
            [DispId(1)]
            string NewGuid();

        }
    }
}
