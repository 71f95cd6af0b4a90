using System;

/// <summary>
/// Kind of licence found in the licence file.
/// </summary>
internal enum LicenseStatus
{
    Trial,
    PurchasedDateBound,
    PurchasedUnlimited,
    NotFound,
    ValidationFailed
}

/// <summary>
/// What LicenseManager.ReadLicenseState read from the licence file and the database copy.
/// </summary>
internal struct LicenseState
{
    internal LicenseStatus mu;      // status
    internal string mv;             // company key
    internal DateTime mw;           // start date
    internal Nullable<DateTime> mx; // expiry date, none for an unlimited licence
    internal double my;             // days left until expiry
    internal bool mz;               // expired or no licence
    internal string na;             // serial key
}

/// <summary>
/// The licence server's answer to a serial key: whether it is valid and the days left to quit.
/// </summary>
internal sealed class LicenseActivationResult
{
    internal bool no;
    internal int np;
}
