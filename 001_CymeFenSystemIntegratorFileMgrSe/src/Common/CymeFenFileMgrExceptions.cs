using System;
using System.Runtime.Serialization;

namespace CymeFen.SystemIntegrator.FileMgr.Common
{
    /// <summary>A solution is missing or unusable.</summary>
    [Serializable]
    public class CymeFenSolutionException : Exception
    {
        public CymeFenSolutionException(string message) : base(message) { }
        protected CymeFenSolutionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>The solution cache could not do what was asked.</summary>
    [Serializable]
    public class CymeFenFileMgrCacheException : Exception
    {
        public CymeFenFileMgrCacheException(string message) : base(message) { }
        protected CymeFenFileMgrCacheException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>A file of a solution is missing or unusable.</summary>
    [Serializable]
    public class CymeFenProjectFileException : Exception
    {
        public CymeFenProjectFileException(string message) : base(message) { }
        protected CymeFenProjectFileException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>A check-in or check-out is refused.</summary>
    [Serializable]
    public class CymeFenFileMgrCheckInOutException : Exception
    {
        public CymeFenFileMgrCheckInOutException(string message) : base(message) { }
        protected CymeFenFileMgrCheckInOutException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>The projects database refuses a check-out.</summary>
    [Serializable]
    public class CymeFenFileMgrBMException : Exception
    {
        public CymeFenFileMgrBMException(string message) : base(message) { }
        protected CymeFenFileMgrBMException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// The projects database failed or refused; also a fault contract type of check-in.
    /// </summary>
    [Serializable]
    public class CymeFenFileMgrBMDatabaseException : Exception
    {
        public CymeFenFileMgrBMDatabaseException(string message) : base(message) { }
        public CymeFenFileMgrBMDatabaseException(string message, Exception innerException) : base(message, innerException) { }
        protected CymeFenFileMgrBMDatabaseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>The file manager server failed.</summary>
    [Serializable]
    public class CymeFenFileMgrServerException : Exception
    {
        public CymeFenFileMgrServerException(string message) : base(message) { }
        protected CymeFenFileMgrServerException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
