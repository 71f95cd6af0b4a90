/*
 * Reads and writes the deployment record through the contacts service. Each overload opens its own
 * channel, makes one call, closes the channel and returns, so the two share no state beyond the
 * logger.
 */
using CalendarService;
using log4net;

/// <summary>
/// Service calls for the deployment record, which holds the database copy of the licence.
/// </summary>
internal static class DeploymentInfoStore
{
    static readonly ILog log = LogManager.GetLogger(typeof(DeploymentInfoStore));

    internal static DeploymentInfo jj()
    {
        log.Info("GetDeploymentInfo");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        DeploymentInfo output = communicator.GetDeploymentInfo();
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }

    /// <summary>
    /// Same name as the reader, told apart by taking the record to save; it returns nothing.
    /// </summary>
    internal static void jj(DeploymentInfo info)
    {
        log.Info("SaveDeploymentInfo");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.SaveDeploymentInfo(info);
        ContactsServiceProvider.CloseService(communicator);
    }
}
