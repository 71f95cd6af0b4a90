using System.ServiceModel;
using System.Windows;
using System.Windows.Interop;

internal sealed partial class ContactsServiceProvider
{
    #region Constructor

    /// <summary>
    /// Private, so no code outside this class can create an instance.
    /// </summary>
    private ContactsServiceProvider()
    {
    }

    #endregion

    /// <summary>
    /// Built once from the client endpoint for the contract IContactsService in the config file,
    /// which names the address and the binding with its message quotas.
    /// </summary>
    private static readonly ChannelFactory<IContactsService> factory = new ChannelFactory<IContactsService>("*");

    /// <summary>
    /// Opens a new channel to the service; each one serves one call and is closed with CloseService.
    /// </summary>
    internal static IContactsService CreateService()
    {
        return factory.CreateChannel();
    }

    /// <summary>
    /// A channel faulted by a failed call cannot be closed, only aborted.
    /// </summary>
    internal static void CloseService(object service)
    {
        ICommunicationObject channel = (ICommunicationObject)service;
        if (channel.State == CommunicationState.Faulted)
        {
            channel.Abort();
        }
        else
        {
            channel.Close();
        }
    }
}
