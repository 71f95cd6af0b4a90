/*
 * Wraps five contacts-service operations on users. Each one opens its own service, makes one call
 * and closes it. Nothing is cached, so every call goes to the service.
 */
using System.Collections.Generic;
using System.Linq;
using CalendarService;
using CalendarService.DTO;
using log4net;

/// <summary>
/// Service calls for the users: references for pickers, details, roles, save and delete.
/// </summary>
internal static class UserDirectory
{
    static readonly ILog log = LogManager.GetLogger(typeof(UserDirectory));

    internal static List<UserRefDTO> GetUsers()
    {
        log.Info("GetUserListForReference");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        // ToList copies the result into a new list before the service is closed, so the caller
        // gets a List it may change.
        List<UserRefDTO> output = communicator.GetUserListForReference().ToList();
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }

    internal static UserDetailDTO GetUserDetailById(long userId)
    {
        log.Info("GetUserDetail");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        UserDetailDTO output = communicator.GetUserDetail(userId);
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }

    internal static void SaveUser(UserDetailDTO user)
    {
        log.Info("SaveUser");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        // Sends the whole detail object. The method returns nothing, so any id the service gives a
        // new user is not read back here.
        communicator.SaveUser(user);
        ContactsServiceProvider.CloseService(communicator);
    }

    internal static void DeleteUser(UserDetailDTO user)
    {
        log.Info("DeleteUser");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.DeleteUser(user);
        ContactsServiceProvider.CloseService(communicator);
    }

    internal static List<UserRole> GetUserRoles()
    {
        log.Info("GetUserRoleList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        // The same copying as in GetUsers applies here: the roles come back as a new List.
        List<UserRole> output = communicator.GetUserRoleList().ToList();
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }
}
