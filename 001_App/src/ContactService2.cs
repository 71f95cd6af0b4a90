/*
 * Gives the client access to contacts and their lookup data, and keeps its state in static fields
 * shared by every caller. Contact list queries all use one shared filter that ApplyTypeFilter and
 * SetIncludeDeleted change, so the last setting applies to every later GetContacts call. Contact
 * types and countries are cached after the first fetch until ClearCache or a forced refresh, and
 * the filter options list is built from the cached types. Saving or deleting a contact raises the
 * range event on the singleton, so listeners registered through AddRangeHandler can reload.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CalendarService;
using log4net;

internal sealed class ContactService2 : DateRangeNotifier
{
    #region Constructor

    static readonly ILog log = LogManager.GetLogger(ResourceStrings.rd(2130855071));

    /// <summary>
    /// Static field initializers run before this body, so _Filter already exists here. Deleted
    /// contacts stay excluded until SetIncludeDeleted(true) is called.
    /// </summary>
    static ContactService2()
    {
        _Filter.IncludeDeleted = false;
    }

    public ContactService2()
    { }

    //Singleton Instance
    internal static ContactService2 GetInstance()
    {
        return instance;
    }

    //Static Supporting Collections
    private static List<CalendarService.ContactType> _ContactTypeList = null;
    private static List<CalendarService.Country> _CountryList = null;

    //Static Filter 
    private static CalendarService.Filter.ContactsFilter _Filter = new CalendarService.Filter.ContactsFilter();

    /// <summary>
    /// Drops only the type and country caches. The filter options list and the shared filter keep
    /// their contents until GetFilterOptions(true) rebuilds the options.
    /// </summary>
    internal static void ClearCache()
    {
        _ContactTypeList = null;
        _CountryList = null;
    }

    /// <summary>
    /// Created once and then refilled in place, so a control bound to it sees reloaded options
    /// without rebinding.
    /// </summary>
    private static ObservableCollection<FilterOption> _ContactStatusList = null;

    /// <summary>
    /// SaveContact and DeleteContact raise their events on this single instance.
    /// </summary>
    private static ContactService2 instance = new ContactService2();

    internal static CalendarService.DTO.ContactDTO[] GetContacts()
    {
        log.Info(ResourceStrings.rd(2130855294));
        CalendarService.DTO.ContactDTO[] output;

        IContactsService communicator = ContactsServiceProvider.CreateService();
        // Sends the shared filter, so the result depends on the last ApplyTypeFilter and
        // SetIncludeDeleted calls.
        output = communicator.GetContactList(_Filter, App.AppSettings.GetLanguageCode());
        ContactsServiceProvider.CloseService(communicator);

        log.Info(ResourceStrings.rd(2130855204));
        return output;
    }

    internal static CalendarService.DTO.ContactRefDTO[] GetContactReferences()
    {
        log.Info(ResourceStrings.rd(2130855177));
        CalendarService.DTO.ContactRefDTO[] ctctRefData;
        IContactsService communicator = ContactsServiceProvider.CreateService();
        ctctRefData = communicator.GetContactListForReference(null);
        ContactsServiceProvider.CloseService(communicator);
        log.Info(ResourceStrings.rd(2130855419));
        return ctctRefData;
    }

    /// <summary>
    /// Save the contact with address
    /// </summary>
    internal static void SaveContact(CalendarService.DTO.ContactDetailDTO _ContactDetail)
    {
        log.Info(ResourceStrings.rd(2130855340));
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.SaveContactWithAddress(_ContactDetail, CurrentSession.GetCurrentUser());
        ContactsServiceProvider.CloseService(communicator);
        // Raised with four null dates after the save returns, which tells range listeners to
        // reload without naming a range.
        GetInstance().RaiseRangeChanged(null, null, null, null);

        log.Info(ResourceStrings.rd(2130855322));
    }

    internal static void DeleteContact(CalendarService.DTO.ContactDetailDTO _ContactDetail)
    {
        log.Info(ResourceStrings.rd(2130868807));
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.DeleteContact(_ContactDetail, CurrentSession.GetCurrentUser());
        ContactsServiceProvider.CloseService(communicator);
        // Sends the same all-null notification as SaveContact, and only after the delete call has
        // returned.
        GetInstance().RaiseRangeChanged(null, null, null, null);

        log.Info(ResourceStrings.rd(2130868780));
    }

    /// <summary>
    ///  Class Method - To get Contact Detals
    /// </summary>
    internal static CalendarService.DTO.ContactDetailDTO GetContactDetail(long contactId)
    {
        log.Info(ResourceStrings.rd(2130868752));
        CalendarService.DTO.ContactDetailDTO _ContactDetail;
        IContactsService communicator = null;

        // The finally closes or aborts the channel even when GetContactDetail throws.
        try
        {
            communicator = ContactsServiceProvider.CreateService();

            _ContactDetail = communicator.GetContactDetail(contactId);
            // Converted to local time, like the timestamps returned by the calendar queries.
            _ContactDetail.LastModifiedOn = _ContactDetail.LastModifiedOn.ToLocalTime();
        }
        finally
        {
            if (communicator != null)
                ContactsServiceProvider.CloseService(communicator);
        }
        log.Info(ResourceStrings.rd(2130868984));
        return _ContactDetail;
    }

    internal static List<CalendarService.ContactType> GetContactTypes(bool forceRefresh = false)
    {
        log.Info(ResourceStrings.rd(2130868959));
        // Every call returns the same List instance while it is cached, so a change one caller
        // makes to it is seen by all other callers until the next refresh.
        if (_ContactTypeList == null || forceRefresh)
        {
            IContactsService communicator = ContactsServiceProvider.CreateService();
            CalendarService.ContactType[] ctArray = communicator.GetContactTypeList();
            _ContactTypeList = ctArray.ToList();
            ContactsServiceProvider.CloseService(communicator);
        }
        log.Info(ResourceStrings.rd(2130868873));
        return _ContactTypeList;
    }

    internal static List<CalendarService.Country> GetCountries()
    {
        log.Info(ResourceStrings.rd(2130869106));
        // There is no refresh flag here: once loaded, countries are fetched again only after
        // ClearCache.
        if (_CountryList == null)
        {
            IContactsService communicator = ContactsServiceProvider.CreateService();
            CalendarService.Country[] scArray = communicator.GetCountryList();
            _CountryList = scArray.ToList();
            ContactsServiceProvider.CloseService(communicator);
        }
        log.Info(ResourceStrings.rd(2130869080));
        return _CountryList;
    }

    /// <summary>
    /// Loads the contact types first if they are not cached yet. The All option (-2) always comes
    /// first.
    /// </summary>
    private static void LoadFilterOptions()
    {
        log.Info(ResourceStrings.rd(2130855114));
        // Cleared rather than replaced, so bound views keep the same collection. Each type option
        // is created with -1.
        _ContactStatusList.Clear();
        _ContactStatusList.Add(new FilterOption(FilterKind.All, -2, RoleLevels.AllLabel));
        foreach (ContactType _Type in GetContactTypes())
        {
            _ContactStatusList.Add(new FilterOption(-1, _Type));
        }
        // The All option was just added, so the count is never zero here. The first entry, the All
        // option, is applied to the shared filter.
        if (_ContactStatusList.Count > 0)
        {
            ApplyTypeFilter(_ContactStatusList[0]);
        }
        log.Info(ResourceStrings.rd(2130855093));
    }

    public static ObservableCollection<FilterOption> GetFilterOptions(bool forceRefreshCache)
    {
        log.Info(ResourceStrings.rd(2130854971));
        // The first call builds the list, and later calls return it as is unless forceRefreshCache
        // is set. A forced refresh reloads the options but not the cached types, because
        // LoadFilterOptions calls GetContactTypes without forcing.
        if (_ContactStatusList == null)
        {
            _ContactStatusList = new ObservableCollection<FilterOption>();
            LoadFilterOptions();
        }
        else if (forceRefreshCache)
        {
            LoadFilterOptions();
        }
        log.Info(ResourceStrings.rd(2130855139));
        return _ContactStatusList;
    }

    public static void ApplyTypeFilter(FilterOption selectedValue)
    {
        log.Info(ResourceStrings.rd(2130869053));
        // Reset first, so a null option or any kind other than ContactType leaves the filter with
        // no type restriction.
        _Filter.typeFilter = null;

        if (selectedValue != null)
        {
            FilterKind selectedValuePriority = selectedValue.GetKind();
            if (selectedValuePriority == FilterKind.ContactType)
            {
                _Filter.typeFilter = selectedValue.GetContactType();
            }
        }
        log.Info(ResourceStrings.rd(2130869217));
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="isDeleted"></param>
    public static void SetIncludeDeleted(bool isDeleted)
    {
        // Takes effect on the next GetContacts call; no event is raised.
        _Filter.IncludeDeleted = isDeleted;
    }

    internal static void SaveContactTypes(ContactType[] contactTypeArray)
    {
        log.Info(ResourceStrings.rd(2130869188));
        IContactsService communicator = ContactsServiceProvider.CreateService();
        // The cached type list is not updated here. Call GetContactTypes(true) or ClearCache to
        // see the saved types.
        communicator.SaveContactTypeList(contactTypeArray);
        ContactsServiceProvider.CloseService(communicator);
        log.Info(ResourceStrings.rd(2130869163));
    }
    #endregion
}
