/*
 * Declares the WCF service contract for the whole calendar back end in one interface. Its
 * operations cover company settings, contacts, tasks, users, note templates, transactions and bank
 * accounts, appointments and calendar views, domains and email, dues, and deployment and print
 * settings. Most areas pair Get…List lookups with Save…List writes, plus get, save and delete
 * calls for single records. Many operations take the acting user's UserDetailDTO and a langId as
 * explicit arguments, and Login is the operation that returns a UserDetailDTO. Only some
 * operations declare CalendarServiceFault as a typed fault.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using CalendarService.DTO;
using CalendarService.Filter;
using CalendarService.ServiceFaults;

namespace CalendarService
{
    /// <summary>
    /// The Namespace value becomes the XML namespace of the contract's messages, so changing it
    /// changes the wire contract and existing generated clients stop matching.
    /// </summary>
    [ServiceContract(Namespace = "CalendarService")]
    public interface IContactsService
    {
        

        /// <summary>
        /// Operations marked FaultContract(CalendarServiceFault) can report failures to clients as
        /// that typed fault; operations without it, such as the task and user calls below, declare
        /// no fault type in the contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        CompanyInfoDTO GetCompanyDetail();

        /// <summary>
        /// Takes the caller's UserDetailDTO alongside the company data, while the matching get
        /// takes no user.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        void SaveCompanyDetail(CompanyInfoDTO companyDto, UserDetailDTO userDTO);

        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        IList<Country> GetCountryList();

        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        IList<Currency> GetCurrencyList();

        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        IList<ContactType> GetContactTypeList();

        /// <summary>
        /// Saves a whole list in one call, the same list-in, void-out shape as the other Save…List
        /// operations below.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        void SaveContactTypeList(IList<ContactType> contactTypeList);

        /// <summary>
        /// ContactsFilter is the input that ListingFilterHelper.getCriteriaForContacts turns into
        /// query criteria; langId travels separately from the filter.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        IList<ContactDTO> GetContactList(ContactsFilter filter, int langId);

        /// <summary>
        /// Returns lighter ContactRefDTO entries for one ContactType, separate from the filtered
        /// listing above.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        IList<ContactRefDTO> GetContactListForReference(ContactType contactType);

        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        ContactDetailDTO GetContactDetail(long contactId);

        /// <summary>
        /// Reports its outcome as a bool and also declares CalendarServiceFault for failures.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        bool SaveContactWithAddress(ContactDetailDTO contact, UserDetailDTO userDTO);

        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        bool DeleteContact(ContactDetailDTO contact, UserDetailDTO userDTO);






        /// <summary>
        /// From here the task operations declare no FaultContract, so CalendarServiceFault is not
        /// part of their contract.
        /// </summary>
        [OperationContract]
        IList<TaskType> GetTaskTypeList();

        [OperationContract]
        IList<TaskStatus> GetTaskStatusList();

        [OperationContract]
        IList<TaskPriority> GetTaskPriorityList();

        /// <summary>
        /// TaskFilter is the input ListingFilterHelper.getCriteriaForTask turns into criteria; the
        /// user DTO is passed separately from the filter's own userFilter.
        /// </summary>
        [OperationContract]
        IList<TaskDTO> GetTaskList(UserDetailDTO userDTO, TaskFilter filter, int langId);

        [OperationContract]
        TaskDetailDTO GetTaskDetail(long Id, UserDetailDTO userDTO);

        [OperationContract]
        bool SaveTask(TaskDetailDTO task, UserDetailDTO userDTO);

        [OperationContract]
        bool DeleteTask(TaskDetailDTO task, UserDetailDTO userDTO);

        /// <summary>
        /// Unlike the other task writes, takes the acting user as a bare long userId instead of a
        /// UserDetailDTO, along with the new status and free-text comments.
        /// </summary>
        [OperationContract]
        bool UpdateStatus(long Id, TaskStatus status, string comments, long userId);

        /// <summary>
        /// Stores an external id string against a task id; UpdateGoogleTxnId and
        /// UpdateGoogleAppointmentId have the same shape for transactions and appointments.
        /// </summary>
        [OperationContract]
        void UpdateGoogleTaskId(long taskId, string googleTaskId);

        [OperationContract]
        void SaveTaskTypeList(IList<TaskType> typeLst);

        /// <summary>
        /// Takes a batch of task ids in one call.
        /// </summary>
        [OperationContract]
        void DismissTasksReminder(IList<long> taskList, UserDetailDTO userDTO);




        [OperationContract]
        IList<UserRole> GetUserRoleList();

        [OperationContract]
        IList<UserDTO> GetUserList(int langId);

        [OperationContract]
        UserDetailDTO GetUserDetail(long userId);

        [OperationContract]
        bool SaveUser(UserDetailDTO user);

        [OperationContract]
        bool DeleteUser(UserDetailDTO user);

        [OperationContract]
        IList<UserRefDTO> GetUserListForReference();

        /// <summary>
        /// Returns nothing, so a failed change can only reach the client as a fault, and no typed
        /// fault is declared here.
        /// </summary>
        [OperationContract]
        void ChangePassword(long userID, string oldPassword, string newPassword);

        /// <summary>
        /// The long userId selects the target account, and loggedInUser is passed as a separate
        /// DTO.
        /// </summary>
        [OperationContract]
        void DisableUser(long userId, UserDetailDTO loggedInUser);

        /// <summary>
        /// The only user operation that declares CalendarServiceFault; it returns the UserDetailDTO
        /// type that many other operations take as their user argument.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        UserDetailDTO Login(string userName, string password);





        /// <summary>
        /// Templates are fetched per entityType string and saved back as a list.
        /// </summary>
        [OperationContract]
        IList<NotesTemplate> GetNotesTemplate(string entityType);

        [OperationContract]
        void SaveNotesTemplate(IList<NotesTemplate> templates);





        [OperationContract]
        TransactionSettings GetTransactionSettings();

        [OperationContract]
        void SaveTransactionSettings(TransactionSettings setting);

        [OperationContract]
        IList<AdditionalChargesLabel> GetAdditionalCharges();

        [OperationContract]
        void SaveAdditionalChargesLabel(IList<AdditionalChargesLabel> additionalChargeList);

        [OperationContract]
        IList<TransactionType> GetTransactionTypeList();

        [OperationContract]
        void SaveTransactionTypeList(IList<TransactionType> typeLst);

        [OperationContract]
        IList<TransactionCategory> GetTransactionCategoryList();

        [OperationContract]
        void SaveTransactionCategoryList(IList<TransactionCategory> catLst);

        [OperationContract]
        void SaveUnitOfMeasure(IList<UnitOfMeasure> unitList);

        [OperationContract]
        IList<UnitOfMeasure> GetUnitOfMeasureList();

        [OperationContract]
        IList<ItemType> GetItemTypeList();

        /// <summary>
        /// Tax codes are fetched per lngCountryCode, while SaveTaxCodeList takes a list with no
        /// country argument.
        /// </summary>
        [OperationContract]
        IList<TaxCode> GetTaxCodeList(long lngCountryCode);

        [OperationContract]
        void SaveTaxCodeList(IList<TaxCode> taxCodeList);

        [OperationContract]
        IList<ItemDTO> GetItemList();

        [OperationContract]
        void SaveItemList(IList<ItemDTO> itemList);

        /// <summary>
        /// Single-item save and get sit beside the list-level SaveItemList; items are keyed by a
        /// long Id.
        /// </summary>
        [OperationContract]
        void SaveItem(ItemDTO item);

        [OperationContract]
        ItemDTO GetItem(long Id);

        [OperationContract]
        IList<PaymentMethod> GetPaymentMethodList();

        [OperationContract]
        void SavePaymentMethodList(IList<PaymentMethod> paymentMethodList);

        /// <summary>
        /// TransactionFilter is the input ListingFilterHelper.getCriteriaForTransaction turns into
        /// criteria.
        /// </summary>
        [OperationContract]
        IList<TransactionDTO> GetTransactionList(UserDetailDTO loggedInUser, TransactionFilter filter, int langId);

        /// <summary>
        /// Transactions are keyed by Guid, unlike the long ids of tasks, contacts and appointments;
        /// PurgeTransactions, SetActive and UpdateGoogleTxnId use the same Guid keys.
        /// </summary>
        [OperationContract]
        TransactionDetailDTO GetTransactionDetail(Guid Id, UserDetailDTO userDTO, int langId);

        /// <summary>
        /// Unlike most saves, returns a TransactionDetailDTO, so the client gets a detail object
        /// back after saving instead of a flag.
        /// </summary>
        [OperationContract]
        TransactionDetailDTO SaveTransaction(TransactionDetailDTO transactionDTO, UserDetailDTO userDTO, int langId);

        [OperationContract]
        bool DeleteTransaction(TransactionDetailDTO transactionDTO, UserDetailDTO user);
        
        [OperationContract]
        void UpdateGoogleTxnId(Guid TxnId, string googleTxnId);

        [OperationContract]
        IList<DiscountCode> GetDiscountCodeList();

        [OperationContract]
        void SaveDiscountCodeList(IList<DiscountCode> discountList);

        /// <summary>
        /// Both batch calls take a list of transaction Guids and return nothing.
        /// </summary>
        [OperationContract]
        void PurgeTransactions(IList<Guid> transactionPergeList);

        [OperationContract]
        void SetActive(IList<Guid> transactionList);

        [OperationContract]
        IList<BankAccountDTO> GetBankAccountsList();

        [OperationContract]
        void SaveBankAccountList(IList<BankAccountDTO> accountLst, UserDetailDTO userDTO);

        [OperationContract]
        IList<BankTransactionType> GetBankTransactionTypeList();

        /// <summary>
        /// The bank account is named by its own id argument, separate from the BankRecords payload.
        /// </summary>
        [OperationContract]
        void SaveBankRecord(long BankAccountId, BankRecords record, UserDetailDTO userDTO);

        



        [OperationContract]
        IList<AppointmentType> GetAppointmentTypeList();

        [OperationContract]
        IList<AppointmentStatus> GetAppointmentStatusList();

        [OperationContract]
        IList<AppointmentPriority> GetAppointmentPriorityList();
        
        [OperationContract]
        IList<AppointmentCategory> GetAppointmentCategoryList();

        [OperationContract]
        IList<AcceptanceType> GetAcceptanceTypeList();

        /// <summary>
        /// AppointmentFilter is the input ListingFilterHelper.getCriteriaForAppointment turns into
        /// criteria.
        /// </summary>
        [OperationContract]
        IList<AppointmentDTO> GetAppointmentList(UserDetailDTO userDTO, AppointmentFilter filter, int langId);

        [OperationContract]
        bool SaveAppointment(AppointmentDetailDTO appointment, UserDetailDTO userDTO);

        [OperationContract]
        bool DeleteAppointment(AppointmentDetailDTO appointment, UserDetailDTO user);

        [OperationContract]
        void SaveAssignment(AppointmentAssignmentDTO assignment, UserDetailDTO userDTO);

        /// <summary>
        /// Takes a langId but no user, unlike GetTaskDetail, which takes the user and no langId.
        /// </summary>
        [OperationContract]
        AppointmentDetailDTO GetAppointmentDetail(long appointmentId, int langId);

        [OperationContract]
        void SaveAppointmentTypeList(IList<AppointmentType> typeLst);

        [OperationContract]
        void SaveAppointmentCategoryList(IList<AppointmentCategory> catLst);

        [OperationContract]
        void UpdateGoogleAppointmentId(long appointmentId, string googleAppointmentId);

        [OperationContract]
        void DismissAppointmentReminder(IList<long> assignmentList, UserDetailDTO userDTO);
        
        /// <summary>
        /// The client supplies start, end and today dates plus a timeZoneDiff long, so its own
        /// notion of today and its offset are passed in explicitly.
        /// </summary>
        [OperationContract]
        IList<MonthViewSummary> GetMonthViewSummary(DateTime startDate, DateTime endDate, DateTime today, long timeZoneDiff, UserDetailDTO userDTO);

        /// <summary>
        /// Both calendar calls share CalendarDataFilter, which
        /// ListingFilterHelper.getCriteriaForCalendarData turns into criteria, and both return
        /// DayViewElementDTO lists.
        /// </summary>
        [OperationContract]
        IList<DayViewElementDTO> GetCalendarData(CalendarDataFilter filter, UserDetailDTO userDTO);

        [OperationContract]
        IList<DayViewElementDTO> GetReminderData(CalendarDataFilter filter, UserDetailDTO userDTO);
        
        
        /// <summary>
        /// The domain and company email operations all declare CalendarServiceFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        IList<DomainInfoDTO> GetDomainTypeList();

        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        void SaveDomainDetail(DomainInfoDTO domainDTO);

        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        CompanyEmailDTO GetCompanyEmailDetail();

        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        void SaveCompanyEmailDetail(CompanyEmailDTO emailDto);


        /******* DUES SECTION SERVICES **********/

        [OperationContract]
        IList<DuesSourceType> GetDuesSourceList();

        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        IList<DuesDTO> GetDuesList();

        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        void SaveDuesList(IList<DuesDTO> DuesList);

        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        DuesDTO GetDuesDetail(long DuesId);

        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        void SaveDuesDetail(DuesDTO duesDto);

        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        void SaveCompletedStatus(long Id, bool status);

        /// <summary>
        /// Takes no arguments, so the contract gives the caller no way to choose which dues are
        /// affected.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        void DeleteDues();

        /// <summary>
        /// Takes the dues source by long id together with a companyID string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        void SaveDuesSourceFields(long id, string companyID);

        [OperationContract]
        DeploymentInfo GetDeploymentInfo();

        [OperationContract]
        void SaveDeploymentInfo(DeploymentInfo deploymentInfo);

        [OperationContract]
        PrintFormat GetPrintFormat();

        /// <summary>
        /// Both format saves return the format object, so the client can use what the service hands
        /// back rather than its own copy.
        /// </summary>
        [OperationContract]
        PrintFormat SavePrintFormat(PrintFormat format);

        [OperationContract]
        BarCodePageSettings GetBarCodePageSettings();

        [OperationContract]
        BarCodePageSettings SaveBarCodePageSettings(BarCodePageSettings format);
    }
}
