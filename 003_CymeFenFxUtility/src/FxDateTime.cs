using System;
using Microsoft.VisualBasic;
using System.Runtime.InteropServices;

namespace CymeFen.FxUtility
{
    /// <summary>
    /// COM clients bind to the fixed GUIDs and DispIds, so changing or renumbering them breaks
    /// existing callers.
    /// </summary>
    [  
     ComClass(ClassId, InterfaceId, EventsId), 
     ClassInterface(ClassInterfaceType.None),
     Guid(ClassId)
    ]
    public class FxDateTime: FxDateTime._FxDateTime
    {
        // These  GUIDs provide the COM identity for this class 
        // and its COM interfaces. If you change them, existing 
        // clients will no longer be able to access the class.
        public const string ClassId = "62190325-21e7-48bd-8a55-13af15fa73e4";
        public const string InterfaceId = "1ad5d1cd-6d60-443c-9ec4-6428b25f760c";
        public const string EventsId = "0b4f27d7-a12b-4ade-885e-bac4d0cbd4a9";

        public FxDateTime()
        {
        }

        public double Timestamp
        {
            // An OLE Automation date in UTC: whole days since the OLE epoch plus the time of day
            // as a fraction, so a fraction of .25 is 06:00.
            get { return (DateTime.UtcNow.ToOADate()); }
        }

        public DateTime UtcNow
        {
            get { return(DateTime.UtcNow); }
        }

        [Guid(InterfaceId)]
        [ComVisible(true)]
        public interface _FxDateTime
        {
            [DispId(1)]
            double Timestamp { get; }

            [DispId(2)]
            DateTime UtcNow { get; }
        }
    }
}
