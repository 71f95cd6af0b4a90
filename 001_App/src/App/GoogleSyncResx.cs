namespace App
{
    /// <summary>
    /// The texts of the Google sync window. NoEmailId is thrown as an exception message that the
    /// window then looks up as a resource name, so it is that name. TaskStatus is the status the
    /// Google Tasks API gives a completed task.
    /// </summary>
    internal static class GoogleSyncResx
    {
        internal const string NoEmailId = "NoEmailId";
        internal const string TaskStatus = "completed";
        internal const string TransactionSummary = "{0} {1} {2}";
    }
}
