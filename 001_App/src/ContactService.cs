using System;
using App;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;

/// <summary>
/// Singleton cache of contacts and of contact references. Both reload whenever a contact change is
/// announced.
/// </summary>
internal sealed class ContactService : CacheBase
{
    // running ContactDTO collection for the view
    // to maintain state between posts/pages refreshes.
    private ObservableBulkList<CalendarService.DTO.ContactDTO> _contacts = new ObservableBulkList<CalendarService.DTO.ContactDTO>();

    private ObservableBulkList<CalendarService.DTO.ContactRefDTO> _contactRefs = new ObservableBulkList<CalendarService.DTO.ContactRefDTO>();

    // Singleton setup
    private ContactService() 
    {
        _logger.Info(Locale.En.BasicInfo_BasicInfo);
        // Registered once, for the single static instance.
        ContactService2.GetInstance().AddRangeHandler(new EventHandler<DateRangeEventArgs>(clientSubscriptionService_ContactOperationStatusEvent));
        _logger.Info(Locale.En.BasicInfo_Finish);
    }

    private static readonly ILog _logger = LogManager.GetLogger("Data.ContactInfo");

    /// <summary>
    /// Must stay below _logger: static fields initialize in textual order, and the constructor logs
    /// through _logger.
    /// </summary>
    private static ContactService _inst = new ContactService();

    /// <summary>
    /// Returns the contact (ContactDTO) collection
    /// </summary>
    /// <returns>ContactDTO collection</returns>
    internal ObservableBulkList<CalendarService.DTO.ContactDTO> GetContacts()
    {
        return _contacts;
    }

    /// <summary>
    /// Returns the contact reference (ContactRefDTO) collection
    /// </summary>
    /// <returns>ContactRefDTO collection</returns>
    internal ObservableBulkList<CalendarService.DTO.ContactRefDTO> GetContactRefs()
    {
        return _contactRefs;
    }

    /// <summary>
    /// Whether the contact panel has filled the list for its chosen filter.
    /// </summary>
    internal bool IsContactListLoaded { get; set; }

    /// <summary>
    /// Returns singleton ContactService object
    /// </summary>
    /// <returns>Returns singleton object</returns>
    internal static ContactService GetInstance()
    {
        return _inst;
    }

    /// <summary>
    /// Fetches contact data from the CalendarService in the background when the refresh interval has elapsed or a refresh is forced
    /// </summary>
    /// <param name="refresh">Indicates whether or not to refresh the collection from the database</param>
    internal void Refresh(bool refresh)
    {
        _logger.Info(Locale.En.GetAppointments_Get_Appointments);

        BackgroundWorker worker;
        DateTime now = DateTime.Now;
        // Same one-minute throttle as the other caches. A forced refresh always loads.
        if (now.Ticks - LastLoadTicks > RefreshInterval.Ticks || refresh)
        {
            try
            {
                System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;
                worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(GetContacts);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(GetContacts);
                worker.RunWorkerAsync();
                // Stamped again on completion, so the interval counts from when the data arrived
                // rather than from the request.
                LastLoadTicks = DateTime.Now.Ticks;
            }
            catch
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
                throw;
            }
        }

        _logger.Info(Locale.En.GetAppointments_Got_Appointments);
    }


    /// <summary>
    /// Fetches contact reference data from the CalendarService in the background when a refresh is requested
    /// </summary>
    /// <param name="refresh">Indicates whether or not to refresh the collection from the database</param>
    internal void RefreshContactRefs(bool refresh)
    {
        _logger.Info(Locale.En.ContactInfo_GetContactRefs);
        // Contact references have no throttle. They load only when refresh is true.
        if (refresh)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(GetContactRefs);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(GetContactRefs);
            worker.RunWorkerAsync();
        }
        _logger.Info(Locale.En.ContactInfo_GetContactRefs_Finish);
    }

    /// <summary>
    /// Removes contact from collection repository
    /// </summary>
    /// <param name="id">The unique identifier for the contact as received from the CalendarService</param>
    internal void RemoveContact(long id)
    {
        _logger.Info(Locale.En.BasicInfo_RemoveContactById);
        CalendarService.DTO.ContactDTO dto = null;
        foreach (var oDTO in GetContacts())
        {
            if (oDTO.Id == id)
            {
                dto = oDTO;
                break;
            }
        }
        GetContacts().Remove(dto);
        _logger.Info(Locale.En.BasicInfo_RemoveContactById_Finish);
    }
    
    /// <summary>
    /// Refresh function called by other parts of the program where the collection repository should be cleared in order to force
    /// a call to the CalendarService on the next read request.
    /// </summary>
    internal void Reset()
    {
        _logger.Info(Locale.En.BasicInfo_RefreshContacts);
        _contacts.Clear();
        LastLoadTicks = 0;
        _contactRefs.Clear();
        _logger.Info(Locale.En.BasicInfo_RefreshContacts_Finish);
    }

    /// <summary>
    /// Checks request against cached contacts of the same contact type, skipping the record with
    /// the same Id so an edited contact never matches itself. Returns 0 for no duplicate, -1 for
    /// the same first and last name, -2 for the same TIN and -3 for the same CST, all
    /// case-insensitive. The first matching contact decides, and within one contact name wins over
    /// TIN, and TIN over CST. An empty cache always gives 0.
    /// </summary>
    internal int FindDuplicateContact(CalendarService.DTO.ContactDetailDTO request)
    {
        int duplicatesFound = 0;
        foreach (CalendarService.DTO.ContactDTO response in _contacts)
        {
            if (response.ContactTypeId == request.ContactType.ContactTypeId &&
                request.Id != response.Id )
            {
                // string.Compare treats two nulls as equal, so two contacts that both lack first
                // and last names count as a name match.
                if (string.Compare(response.FirstName, request.FirstName, true) == 0 &&
                    string.Compare(response.LastName, request.LastName, true) == 0)
                {
                    duplicatesFound = -1;
                    break;
                }
                else if (!string.IsNullOrEmpty(response.TIN) &&
                    !string.IsNullOrEmpty(request.TIN) &&
                    string.Compare(response.TIN, request.TIN, true) == 0)
                {
                    duplicatesFound = -2;
                    break;
                }
                else if (!string.IsNullOrEmpty(response.CST) &&
                    !string.IsNullOrEmpty(request.CST) &&
                    string.Compare(response.CST, request.CST, true) == 0)
                {
                    duplicatesFound = -3;
                    break;
                }
            }
        }
        return duplicatesFound;
    }

    #region Event Listeners
    /// <summary>
    /// Listens for contact changes; reloads the contact references and the contacts.
    /// </summary>
    /// <param name="sender">object that generated the event</param>
    /// <param name="e">Provides Event Handler data.</param>
    private void clientSubscriptionService_ContactOperationStatusEvent(object sender, DateRangeEventArgs e)
    {
        _logger.Info(Locale.En.SUB_ContactOperationStatusEvent);

        // Starts two independent workers, so the references and the contacts can finish in either
        // order.
        RefreshContactRefs(true);
        Refresh(true);
        _logger.Info(Locale.En.SUB_ContactOperationStatusEvent_Finish);
    }

    #endregion //Event Listeners

    #region BackgroundThreads

    /// <summary>
    /// Performs background thread work acquiring ContactDTO[].
    /// </summary>
    /// <param name="sender">object that generated the event</param>
    /// <param name="e">Provides the do work event handler data.</param>
    private void GetContacts(object sender, DoWorkEventArgs e)
    {
        _logger.Info(Locale.En.SUB_GetContacts);
        e.Result = ContactService2.GetContacts();
        _logger.Info(Locale.En.SUB_GetContacts_Finish);
    }

    /// <summary>
    /// Performs background thread work acquiring ContactRefDTO[].
    /// </summary>
    /// <param name="sender">object that generated the event</param>
    /// <param name="e">Provides the do work event handler data.</param>
    private void GetContactRefs(object sender, DoWorkEventArgs e)
    {
        _logger.Info(Locale.En.SUB_GetContactRefs);
        e.Result = ContactService2.GetContactReferences();
        _logger.Info(Locale.En.SUB_GetContactRefs_Finish);
    }

    /// <summary>
    /// Handles background worker's completed event and stores the received contacts.
    /// </summary>
    /// <param name="sender">object that generated the event</param>
    /// <param name="e">Provides the RunWorkerCompletedEvent data</param>
    private void GetContacts(object sender, RunWorkerCompletedEventArgs e)
    {
        _logger.Info(Locale.En.SUB_WorkComplete);
        LastLoadTicks = DateTime.Now.Ticks;
        if (e != null && e.Error == null && e.Result != null)
        {
                SetNewContacts(e.Result as CalendarService.DTO.ContactDTO[]);
        }
        System.Windows.Input.Mouse.OverrideCursor = null;

        _logger.Info(Locale.En.SUB_WorkComplete_Finish);
    }

    /// <summary>
    /// Handles background worker's completed event and stores the received contact references.
    /// </summary>
    /// <param name="sender">object that generated the event</param>
    /// <param name="e">Provides the RunWorkerCompletedEvent data</param>
    private void GetContactRefs(object sender, RunWorkerCompletedEventArgs e)
    {
        _logger.Info(Locale.En.SUB_WorkCompleteRef);
        if (e != null && e.Error == null && e.Result != null)
        {
            SetNewContactRefs(e.Result as CalendarService.DTO.ContactRefDTO[]);
        }
        _logger.Info(Locale.En.SUB_WorkCompleteRef_Finish);
    }

    #endregion //BackgroundThreads

    #region Helper Functions

    /// <summary>
    /// Clears the collection repository and builds the collection repository with new data.
    /// </summary>
    /// <param name="newDTOs">ContactDTO array from the CalendarService</param>
    private void SetNewContacts(CalendarService.DTO.ContactDTO[] newDTOs)
    {
        _logger.Info(Locale.En.SUB_SetContacts);
        // A null result leaves the previous contacts in place instead of clearing them.
        if (newDTOs != null)
        {
            _contacts.SuspendNotifications();
            _contacts.Clear();
            foreach (var dto in newDTOs)
            {
                _contacts.Add(dto);
            }
            _contacts.ResumeNotifications();
            _contacts.NotifyReset();
        }
        _logger.Info(Locale.En.SUB_SetContacts_Finish);
    }

    /// <summary>
    /// Clears the collection repository and builds the collection repository with new data.
    /// </summary>
    /// <param name="newDTOs">ContactRefDTO array from the CalendarService</param>
    private void SetNewContactRefs(CalendarService.DTO.ContactRefDTO[] newDTOs)
    {
        _logger.Info(Locale.En.SUB_SetContactRefs);
        if (newDTOs != null)
        {
            _contactRefs.SuspendNotifications();
            _contactRefs.Clear();
            // Added right after clearing, so the placeholder sits at index 0, ahead of every
            // loaded reference.
            DefaultContactRef();
            foreach (var dto in newDTOs)
            {
                _contactRefs.Add(dto);
            }
            _contactRefs.ResumeNotifications();
            _contactRefs.NotifyReset();
        }
        _logger.Info(Locale.En.SUB_SetContactRefs_Finish);
    }

    // Adds a placeholder entry with id -1 at the start of the contact ref's collection.
    private void DefaultContactRef()
    {
        _logger.Info(Locale.En.SUB_DefaultContactRef);
        CalendarService.DTO.ContactRefDTO newCon = new CalendarService.DTO.ContactRefDTO();
        newCon.Id = -1;
        newCon.FullName = App.LocalizedStrings.GetText2130892861();
        _contactRefs.Add(newCon);
        _logger.Info(Locale.En.SUB_DefaultContactRef_Finish);
    }
    #endregion //HelperFunctions
}
