using System;
using System.Runtime.InteropServices;

namespace CymeFen.FxUtility
{
    /// <summary>
    /// The settings stored in si.dat, which DtFxSystem.GetSiSettings reads and rewrites with
    /// XmlSerializer.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class SiSettings
    {
        public SiSettings()
        {
        }
    }
}
