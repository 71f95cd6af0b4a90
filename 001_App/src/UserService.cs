using CalendarService.DTO;
using log4net;

/// <summary>
/// Service calls for the user list and the signed-in user's password.
/// </summary>
internal static class UserService
{
    static readonly ILog log = LogManager.GetLogger(typeof(UserService));

    internal static UserDTO[] GetAllUsers()
    {
        log.Info("GetUserList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        UserDTO[] output = communicator.GetUserList(App.AppSettings.GetLanguageCode());
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }

    /// <summary>
    /// Both passwords come hashed; the service refuses the change when the old one does not match.
    /// </summary>
    internal static void ChangeLoginPassword(long userId, string oldPassword, string newPassword)
    {
        log.Info("ChangePassword");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.ChangePassword(userId, oldPassword, newPassword);
        ContactsServiceProvider.CloseService(communicator);
    }
}
