namespace Text.TaskDetail
{
    /// <summary>
    /// Texts of the task views.
    /// </summary>
    internal static class TaskDetailSummaryWindow
    {
        internal const string CantConnectToService = "Cannot connect to the service.";
    }
}
