using System;
using Microsoft.VisualBasic;
using System.Runtime.InteropServices;
using System.IO;

namespace CymeFen.FxUtility
{
    [ComClass(ClassId, InterfaceId, EventsId), Guid(ClassId),
     ClassInterface(ClassInterfaceType.None)]
    public class FxFile : FxFile._FxFile
    {
        // These  GUIDs provide the COM identity for this class 
        // and its COM interfaces. If you change them, existing 
        // clients will no longer be able to access the class.
        public const string ClassId = "e4cb3bbe-f987-4010-bae2-be836c5515f0";
        public const string InterfaceId = "8f81114c-d5ce-48da-b0eb-c7c3a83bffaa";
        public const string EventsId = "42d9ec2b-a960-4167-9185-603435260e7e";

        public enum FxFileErrors
        {
            FileNotFound = -2147024894,
        }

        public FxFile()
        {
        }

        public void SetReadOnly(string path, bool value)
        {
            if (value)
            {
                // Only the read-only flag changes; Hidden, Archive and the others stay.
                File.SetAttributes(path, File.GetAttributes(path) | FileAttributes.ReadOnly);
            }
            else
            {
                File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.ReadOnly);
            }
        }


        public void SetLastWriteTime(string path, DateTime value)
        {
            File.SetLastWriteTime(path, value);
        }

        public DateTime GetLastWriteTime(string path)
        {
            // Returns local time, and GetLastWriteTimeUTC gives the same instant in UTC. A missing
            // path yields the file-time epoch instead of an exception.
            return (File.GetLastWriteTime(path));
        }

        public DateTime GetLastWriteTimeUTC(string path)
        {
            return (File.GetLastWriteTimeUtc(path));
        }

        [Guid(InterfaceId)]
        [ComVisible(true)]
        public interface _FxFile
        {
            /// <summary>
            /// DispIds are the late-bound COM contract, so each number must stay with its method.
            /// </summary>
            [DispId(1)]
            void SetReadOnly(string path, bool value);

            [DispId(2)]
            void SetLastWriteTime(string path, DateTime value);

            [DispId(3)]
            DateTime GetLastWriteTime(string path);

            [DispId(4)]
            DateTime GetLastWriteTimeUTC(string path);
        }
    }
}
