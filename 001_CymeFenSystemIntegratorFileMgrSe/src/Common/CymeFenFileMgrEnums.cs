namespace CymeFen.SystemIntegrator.FileMgr.Common
{
    /// <summary>
    /// Check-out state of a cached solution. The numbers match CymeFenFileMgrServerCheckoutStatus,
    /// so a cast either way keeps the meaning; Checked is the server's NotCheckedOut.
    /// </summary>
    public enum CymeFenFileMgrCheckoutStatus
    {
        CheckedOutToMe = 0,
        CheckedOut = 10,
        Checked = 20,
        SolutionCheckedOut = 30,
        SolutionCheckedOutToMe = 40,
        Added = 50,
        Unknown = 60,
        Removed = 70,
        /// <summary>Checked in from this machine; the server enum has no such value.</summary>
        CheckedInFromMe = 80
    }

    /// <summary>
    /// File state; the numbers match CymeFenFileMgrServerFileStatus (Matching is SameServerLocal).
    /// </summary>
    public enum CymeFenFileMgrFileStatus
    {
        Matching = 0,
        LocalVersion = 1,
        ServerVersion = 2,
        Added = 3,
        Removed = 4,
        ExistsServerNotLocal = 10,
        ExistsLocalNotServer = 20,
        NewerVersionServer = 40,
        NewerVersionLocal = 50,
        Unknown = 60
    }

    /// <summary>
    /// Cache state; the numbers match CymeFenFileMgrServerCacheStatus (NotValid is NotAvailable).
    /// </summary>
    public enum CymeFenFileMgrCacheStatus
    {
        Dirty = 10,
        LoadFromDisk = 20,
        New = 30,
        SavedToDisk = 40,
        NotValid = 50
    }

    /// <summary>
    /// What a check-out takes: only whole solutions are implemented.
    /// </summary>
    public enum CymeFenFileMgrCheckOutMode
    {
        SolutionFiles = 0,
        IndividualFiles = 1
    }

    /// <summary>
    /// Where the solution cache is kept.
    /// </summary>
    public enum CymeFenFileMgrCacheLocation
    {
        Server = 0,
        Local = 1
    }
}
