using System;
using System.ServiceModel;
using CalendarService1 = CalendarService.ServiceFaults;

	[ServiceContractAttribute(Namespace="CalendarService", ConfigurationName="IContactsService")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	public interface IContactsService {
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetCompanyEmailDetail", ReplyAction="CalendarService/IContactsService/GetCompanyEmailDetailResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/GetCompanyEmailDetailCalendarServiceFaultFault", Name="CalendarServiceFault")]
		CalendarService.DTO.CompanyEmailDTO GetCompanyEmailDetail();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveCompanyEmailDetail", ReplyAction="CalendarService/IContactsService/SaveCompanyEmailDetailResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/SaveCompanyEmailDetailCalendarServiceFaultFault" +
			"", Name="CalendarServiceFault")]
		void SaveCompanyEmailDetail(CalendarService.DTO.CompanyEmailDTO emailDto);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetDuesSourceList", ReplyAction="CalendarService/IContactsService/GetDuesSourceListResponse")]
		CalendarService.DuesSourceType[] GetDuesSourceList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetDuesList", ReplyAction="CalendarService/IContactsService/GetDuesListResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/GetDuesListCalendarServiceFaultFault", Name="CalendarServiceFault")]
		CalendarService.DTO.DuesDTO[] GetDuesList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveDuesList", ReplyAction="CalendarService/IContactsService/SaveDuesListResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/SaveDuesListCalendarServiceFaultFault", Name="CalendarServiceFault")]
		void SaveDuesList(CalendarService.DTO.DuesDTO[] DuesList);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetDuesDetail", ReplyAction="CalendarService/IContactsService/GetDuesDetailResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/GetDuesDetailCalendarServiceFaultFault", Name="CalendarServiceFault")]
		CalendarService.DTO.DuesDTO GetDuesDetail(long DuesId);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveDuesDetail", ReplyAction="CalendarService/IContactsService/SaveDuesDetailResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/SaveDuesDetailCalendarServiceFaultFault", Name="CalendarServiceFault")]
		void SaveDuesDetail(CalendarService.DTO.DuesDTO duesDto);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveCompletedStatus", ReplyAction="CalendarService/IContactsService/SaveCompletedStatusResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/SaveCompletedStatusCalendarServiceFaultFault" +
			"", Name="CalendarServiceFault")]
		void SaveCompletedStatus(long Id, bool status);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/DeleteDues", ReplyAction="CalendarService/IContactsService/DeleteDuesResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/DeleteDuesCalendarServiceFaultFault", Name="CalendarServiceFault")]
		void DeleteDues();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveDuesSourceFields", ReplyAction="CalendarService/IContactsService/SaveDuesSourceFieldsResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/SaveDuesSourceFieldsCalendarServiceFaultFault" +
			"", Name="CalendarServiceFault")]
		void SaveDuesSourceFields(long id, string companyID);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetDeploymentInfo", ReplyAction="CalendarService/IContactsService/GetDeploymentInfoResponse")]
		CalendarService.DeploymentInfo GetDeploymentInfo();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveDeploymentInfo", ReplyAction="CalendarService/IContactsService/SaveDeploymentInfoResponse")]
		void SaveDeploymentInfo(CalendarService.DeploymentInfo deploymentInfo);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetPrintFormat", ReplyAction="CalendarService/IContactsService/GetPrintFormatResponse")]
		CalendarService.PrintFormat GetPrintFormat();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SavePrintFormat", ReplyAction="CalendarService/IContactsService/SavePrintFormatResponse")]
		CalendarService.PrintFormat SavePrintFormat(CalendarService.PrintFormat format);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetBarCodePageSettings", ReplyAction="CalendarService/IContactsService/GetBarCodePageSettingsResponse")]
		CalendarService.BarCodePageSettings GetBarCodePageSettings();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveBarCodePageSettings", ReplyAction="CalendarService/IContactsService/SaveBarCodePageSettingsResponse")]
		CalendarService.BarCodePageSettings SaveBarCodePageSettings(CalendarService.BarCodePageSettings format);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/UpdateGoogleTxnId", ReplyAction="CalendarService/IContactsService/UpdateGoogleTxnIdResponse")]
		void UpdateGoogleTxnId(System.Guid TxnId, string googleTxnId);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetDiscountCodeList", ReplyAction="CalendarService/IContactsService/GetDiscountCodeListResponse")]
		CalendarService.DiscountCode[] GetDiscountCodeList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveDiscountCodeList", ReplyAction="CalendarService/IContactsService/SaveDiscountCodeListResponse")]
		void SaveDiscountCodeList(CalendarService.DiscountCode[] discountList);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/PurgeTransactions", ReplyAction="CalendarService/IContactsService/PurgeTransactionsResponse")]
		void PurgeTransactions(System.Guid[] transactionPergeList);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SetActive", ReplyAction="CalendarService/IContactsService/SetActiveResponse")]
		void SetActive(System.Guid[] transactionList);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetBankAccountsList", ReplyAction="CalendarService/IContactsService/GetBankAccountsListResponse")]
		CalendarService.DTO.BankAccountDTO[] GetBankAccountsList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveBankAccountList", ReplyAction="CalendarService/IContactsService/SaveBankAccountListResponse")]
		void SaveBankAccountList(CalendarService.DTO.BankAccountDTO[] accountLst, CalendarService.DTO.UserDetailDTO userDTO);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetBankTransactionTypeList", ReplyAction="CalendarService/IContactsService/GetBankTransactionTypeListResponse")]
		CalendarService.BankTransactionType[] GetBankTransactionTypeList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveBankRecord", ReplyAction="CalendarService/IContactsService/SaveBankRecordResponse")]
		void SaveBankRecord(long BankAccountId, CalendarService.BankRecords record, CalendarService.DTO.UserDetailDTO userDTO);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetAppointmentTypeList", ReplyAction="CalendarService/IContactsService/GetAppointmentTypeListResponse")]
		CalendarService.AppointmentType[] GetAppointmentTypeList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetAppointmentStatusList", ReplyAction="CalendarService/IContactsService/GetAppointmentStatusListResponse")]
		CalendarService.AppointmentStatus[] GetAppointmentStatusList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetAppointmentPriorityList", ReplyAction="CalendarService/IContactsService/GetAppointmentPriorityListResponse")]
		CalendarService.AppointmentPriority[] GetAppointmentPriorityList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetAppointmentCategoryList", ReplyAction="CalendarService/IContactsService/GetAppointmentCategoryListResponse")]
		CalendarService.AppointmentCategory[] GetAppointmentCategoryList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetAcceptanceTypeList", ReplyAction="CalendarService/IContactsService/GetAcceptanceTypeListResponse")]
		CalendarService.AcceptanceType[] GetAcceptanceTypeList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetAppointmentList", ReplyAction="CalendarService/IContactsService/GetAppointmentListResponse")]
		CalendarService.DTO.AppointmentDTO[] GetAppointmentList(CalendarService.DTO.UserDetailDTO userDTO, CalendarService.Filter.AppointmentFilter filter, int langId);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveAppointment", ReplyAction="CalendarService/IContactsService/SaveAppointmentResponse")]
		bool SaveAppointment(CalendarService.DTO.AppointmentDetailDTO appointment, CalendarService.DTO.UserDetailDTO userDTO);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/DeleteAppointment", ReplyAction="CalendarService/IContactsService/DeleteAppointmentResponse")]
		bool DeleteAppointment(CalendarService.DTO.AppointmentDetailDTO appointment, CalendarService.DTO.UserDetailDTO user);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveAssignment", ReplyAction="CalendarService/IContactsService/SaveAssignmentResponse")]
		void SaveAssignment(CalendarService.DTO.AppointmentAssignmentDTO assignment, CalendarService.DTO.UserDetailDTO userDTO);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetAppointmentDetail", ReplyAction="CalendarService/IContactsService/GetAppointmentDetailResponse")]
		CalendarService.DTO.AppointmentDetailDTO GetAppointmentDetail(long appointmentId, int langId);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveAppointmentTypeList", ReplyAction="CalendarService/IContactsService/SaveAppointmentTypeListResponse")]
		void SaveAppointmentTypeList(CalendarService.AppointmentType[] typeLst);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveAppointmentCategoryList", ReplyAction="CalendarService/IContactsService/SaveAppointmentCategoryListResponse")]
		void SaveAppointmentCategoryList(CalendarService.AppointmentCategory[] catLst);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/UpdateGoogleAppointmentId", ReplyAction="CalendarService/IContactsService/UpdateGoogleAppointmentIdResponse")]
		void UpdateGoogleAppointmentId(long appointmentId, string googleAppointmentId);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/DismissAppointmentReminder", ReplyAction="CalendarService/IContactsService/DismissAppointmentReminderResponse")]
		void DismissAppointmentReminder(long[] assignmentList, CalendarService.DTO.UserDetailDTO userDTO);

		[OperationContractAttribute(Action="CalendarService/IContactsService/GetMonthViewSummary", ReplyAction="CalendarService/IContactsService/GetMonthViewSummaryResponse")]
		CalendarService.DTO.MonthViewSummary[] GetMonthViewSummary(System.DateTime startDate, System.DateTime endDate, System.DateTime today, long timeZoneDiff, CalendarService.DTO.UserDetailDTO userDTO);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetCalendarData", ReplyAction="CalendarService/IContactsService/GetCalendarDataResponse")]
		CalendarService.DTO.DayViewElementDTO[] GetCalendarData(CalendarService.Filter.CalendarDataFilter filter, CalendarService.DTO.UserDetailDTO userDTO);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetReminderData", ReplyAction="CalendarService/IContactsService/GetReminderDataResponse")]
		CalendarService.DTO.DayViewElementDTO[] GetReminderData(CalendarService.Filter.CalendarDataFilter filter, CalendarService.DTO.UserDetailDTO userDTO);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetDomainTypeList", ReplyAction="CalendarService/IContactsService/GetDomainTypeListResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/GetDomainTypeListCalendarServiceFaultFault", Name="CalendarServiceFault")]
		CalendarService.DTO.DomainInfoDTO[] GetDomainTypeList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveDomainDetail", ReplyAction="CalendarService/IContactsService/SaveDomainDetailResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/SaveDomainDetailCalendarServiceFaultFault" +
			"", Name="CalendarServiceFault")]
		void SaveDomainDetail(CalendarService.DTO.DomainInfoDTO domainDTO);

		[OperationContractAttribute(Action="CalendarService/IContactsService/ChangePassword", ReplyAction="CalendarService/IContactsService/ChangePasswordResponse")]
		void ChangePassword(long userID, string oldPassword, string newPassword);

		[OperationContractAttribute(Action="CalendarService/IContactsService/DisableUser", ReplyAction="CalendarService/IContactsService/DisableUserResponse")]
		void DisableUser(long userId, CalendarService.DTO.UserDetailDTO loggedInUser);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/Login", ReplyAction="CalendarService/IContactsService/LoginResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/LoginCalendarServiceFaultFault", Name="CalendarServiceFault")]
		CalendarService.DTO.UserDetailDTO Login(string userName, string password);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetNotesTemplate", ReplyAction="CalendarService/IContactsService/GetNotesTemplateResponse")]
		CalendarService.NotesTemplate[] GetNotesTemplate(string entityType);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveNotesTemplate", ReplyAction="CalendarService/IContactsService/SaveNotesTemplateResponse")]
		void SaveNotesTemplate(CalendarService.NotesTemplate[] templates);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetTransactionSettings", ReplyAction="CalendarService/IContactsService/GetTransactionSettingsResponse")]
		CalendarService.TransactionSettings GetTransactionSettings();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveTransactionSettings", ReplyAction="CalendarService/IContactsService/SaveTransactionSettingsResponse")]
		void SaveTransactionSettings(CalendarService.TransactionSettings setting);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetAdditionalCharges", ReplyAction="CalendarService/IContactsService/GetAdditionalChargesResponse")]
		CalendarService.AdditionalChargesLabel[] GetAdditionalCharges();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveAdditionalChargesLabel", ReplyAction="CalendarService/IContactsService/SaveAdditionalChargesLabelResponse")]
		void SaveAdditionalChargesLabel(CalendarService.AdditionalChargesLabel[] additionalChargeList);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetTransactionTypeList", ReplyAction="CalendarService/IContactsService/GetTransactionTypeListResponse")]
		CalendarService.TransactionType[] GetTransactionTypeList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveTransactionTypeList", ReplyAction="CalendarService/IContactsService/SaveTransactionTypeListResponse")]
		void SaveTransactionTypeList(CalendarService.TransactionType[] typeLst);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetTransactionCategoryList", ReplyAction="CalendarService/IContactsService/GetTransactionCategoryListResponse")]
		CalendarService.TransactionCategory[] GetTransactionCategoryList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveTransactionCategoryList", ReplyAction="CalendarService/IContactsService/SaveTransactionCategoryListResponse")]
		void SaveTransactionCategoryList(CalendarService.TransactionCategory[] catLst);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveUnitOfMeasure", ReplyAction="CalendarService/IContactsService/SaveUnitOfMeasureResponse")]
		void SaveUnitOfMeasure(CalendarService.UnitOfMeasure[] unitList);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetUnitOfMeasureList", ReplyAction="CalendarService/IContactsService/GetUnitOfMeasureListResponse")]
		CalendarService.UnitOfMeasure[] GetUnitOfMeasureList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetItemTypeList", ReplyAction="CalendarService/IContactsService/GetItemTypeListResponse")]
		CalendarService.ItemType[] GetItemTypeList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetTaxCodeList", ReplyAction="CalendarService/IContactsService/GetTaxCodeListResponse")]
		CalendarService.TaxCode[] GetTaxCodeList(long lngCountryCode);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveTaxCodeList", ReplyAction="CalendarService/IContactsService/SaveTaxCodeListResponse")]
		void SaveTaxCodeList(CalendarService.TaxCode[] taxCodeList);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetItemList", ReplyAction="CalendarService/IContactsService/GetItemListResponse")]
		CalendarService.DTO.ItemDTO[] GetItemList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveItemList", ReplyAction="CalendarService/IContactsService/SaveItemListResponse")]
		void SaveItemList(CalendarService.DTO.ItemDTO[] itemList);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveItem", ReplyAction="CalendarService/IContactsService/SaveItemResponse")]
		void SaveItem(CalendarService.DTO.ItemDTO item);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetItem", ReplyAction="CalendarService/IContactsService/GetItemResponse")]
		CalendarService.DTO.ItemDTO GetItem(long Id);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetPaymentMethodList", ReplyAction="CalendarService/IContactsService/GetPaymentMethodListResponse")]
		CalendarService.PaymentMethod[] GetPaymentMethodList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SavePaymentMethodList", ReplyAction="CalendarService/IContactsService/SavePaymentMethodListResponse")]
		void SavePaymentMethodList(CalendarService.PaymentMethod[] paymentMethodList);

		[OperationContractAttribute(Action="CalendarService/IContactsService/GetTransactionList", ReplyAction="CalendarService/IContactsService/GetTransactionListResponse")]
		CalendarService.DTO.TransactionDTO[] GetTransactionList(CalendarService.DTO.UserDetailDTO loggedInUser, CalendarService.Filter.TransactionFilter filter, int langId);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetTransactionDetail", ReplyAction="CalendarService/IContactsService/GetTransactionDetailResponse")]
		CalendarService.DTO.TransactionDetailDTO GetTransactionDetail(System.Guid Id, CalendarService.DTO.UserDetailDTO userDTO, int langId);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveTransaction", ReplyAction="CalendarService/IContactsService/SaveTransactionResponse")]
		CalendarService.DTO.TransactionDetailDTO SaveTransaction(CalendarService.DTO.TransactionDetailDTO transactionDTO, CalendarService.DTO.UserDetailDTO userDTO, int langId);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/DeleteTransaction", ReplyAction="CalendarService/IContactsService/DeleteTransactionResponse")]
		bool DeleteTransaction(CalendarService.DTO.TransactionDetailDTO transactionDTO, CalendarService.DTO.UserDetailDTO user);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetCompanyDetail", ReplyAction="CalendarService/IContactsService/GetCompanyDetailResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/GetCompanyDetailCalendarServiceFaultFault", Name="CalendarServiceFault")]
		CalendarService.DTO.CompanyInfoDTO GetCompanyDetail();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveCompanyDetail", ReplyAction="CalendarService/IContactsService/SaveCompanyDetailResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/SaveCompanyDetailCalendarServiceFaultFault" +
			"", Name="CalendarServiceFault")]
		void SaveCompanyDetail(CalendarService.DTO.CompanyInfoDTO companyDto, CalendarService.DTO.UserDetailDTO userDTO);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetCountryList", ReplyAction="CalendarService/IContactsService/GetCountryListResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/GetCountryListCalendarServiceFaultFault", Name="CalendarServiceFault")]
		CalendarService.Country[] GetCountryList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetCurrencyList", ReplyAction="CalendarService/IContactsService/GetCurrencyListResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/GetCurrencyListCalendarServiceFaultFault", Name="CalendarServiceFault")]
		CalendarService.Currency[] GetCurrencyList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetContactTypeList", ReplyAction="CalendarService/IContactsService/GetContactTypeListResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/GetContactTypeListCalendarServiceFaultFault", Name="CalendarServiceFault")]
		CalendarService.ContactType[] GetContactTypeList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveContactTypeList", ReplyAction="CalendarService/IContactsService/SaveContactTypeListResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/SaveContactTypeListCalendarServiceFaultFault" +
			"", Name="CalendarServiceFault")]
		void SaveContactTypeList(CalendarService.ContactType[] contactTypeList);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetContactList", ReplyAction="CalendarService/IContactsService/GetContactListResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/GetContactListCalendarServiceFaultFault", Name="CalendarServiceFault")]
		CalendarService.DTO.ContactDTO[] GetContactList(CalendarService.Filter.ContactsFilter filter, int langId);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetContactListForReference", ReplyAction="CalendarService/IContactsService/GetContactListForReferenceResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/GetContactListForReferenceCalendarServiceFaultFault" +
			"", Name="CalendarServiceFault")]
		CalendarService.DTO.ContactRefDTO[] GetContactListForReference(CalendarService.ContactType contactType);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetContactDetail", ReplyAction="CalendarService/IContactsService/GetContactDetailResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/GetContactDetailCalendarServiceFaultFault", Name="CalendarServiceFault")]
		CalendarService.DTO.ContactDetailDTO GetContactDetail(long contactId);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveContactWithAddress", ReplyAction="CalendarService/IContactsService/SaveContactWithAddressResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/SaveContactWithAddressCalendarServiceFaultFau" +
			"lt", Name="CalendarServiceFault")]
		bool SaveContactWithAddress(CalendarService.DTO.ContactDetailDTO contact, CalendarService.DTO.UserDetailDTO userDTO);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/DeleteContact", ReplyAction="CalendarService/IContactsService/DeleteContactResponse")]
		[FaultContractAttribute(typeof(CalendarService1.CalendarServiceFault), Action="CalendarService/IContactsService/DeleteContactCalendarServiceFaultFault", Name="CalendarServiceFault")]
		bool DeleteContact(CalendarService.DTO.ContactDetailDTO contact, CalendarService.DTO.UserDetailDTO userDTO);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetTaskTypeList", ReplyAction="CalendarService/IContactsService/GetTaskTypeListResponse")]
		CalendarService.TaskType[] GetTaskTypeList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetTaskStatusList", ReplyAction="CalendarService/IContactsService/GetTaskStatusListResponse")]
		CalendarService.TaskStatus[] GetTaskStatusList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetTaskPriorityList", ReplyAction="CalendarService/IContactsService/GetTaskPriorityListResponse")]
		CalendarService.TaskPriority[] GetTaskPriorityList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetTaskList", ReplyAction="CalendarService/IContactsService/GetTaskListResponse")]
		CalendarService.DTO.TaskDTO[] GetTaskList(CalendarService.DTO.UserDetailDTO userDTO, CalendarService.Filter.TaskFilter filter, int langId);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetTaskDetail", ReplyAction="CalendarService/IContactsService/GetTaskDetailResponse")]
		CalendarService.DTO.TaskDetailDTO GetTaskDetail(long Id, CalendarService.DTO.UserDetailDTO userDTO);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveTask", ReplyAction="CalendarService/IContactsService/SaveTaskResponse")]
		bool SaveTask(CalendarService.DTO.TaskDetailDTO task, CalendarService.DTO.UserDetailDTO userDTO);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/DeleteTask", ReplyAction="CalendarService/IContactsService/DeleteTaskResponse")]
		bool DeleteTask(CalendarService.DTO.TaskDetailDTO task, CalendarService.DTO.UserDetailDTO userDTO);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/UpdateStatus", ReplyAction="CalendarService/IContactsService/UpdateStatusResponse")]
		bool UpdateStatus(long Id, CalendarService.TaskStatus status, string comments, long userId);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/UpdateGoogleTaskId", ReplyAction="CalendarService/IContactsService/UpdateGoogleTaskIdResponse")]
		void UpdateGoogleTaskId(long taskId, string googleTaskId);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveTaskTypeList", ReplyAction="CalendarService/IContactsService/SaveTaskTypeListResponse")]
		void SaveTaskTypeList(CalendarService.TaskType[] typeLst);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/DismissTasksReminder", ReplyAction="CalendarService/IContactsService/DismissTasksReminderResponse")]
		void DismissTasksReminder(long[] taskList, CalendarService.DTO.UserDetailDTO userDTO);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetUserRoleList", ReplyAction="CalendarService/IContactsService/GetUserRoleListResponse")]
		CalendarService.UserRole[] GetUserRoleList();
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetUserList", ReplyAction="CalendarService/IContactsService/GetUserListResponse")]
		CalendarService.DTO.UserDTO[] GetUserList(int langId);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetUserDetail", ReplyAction="CalendarService/IContactsService/GetUserDetailResponse")]
		CalendarService.DTO.UserDetailDTO GetUserDetail(long userId);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/SaveUser", ReplyAction="CalendarService/IContactsService/SaveUserResponse")]
		bool SaveUser(CalendarService.DTO.UserDetailDTO user);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/DeleteUser", ReplyAction="CalendarService/IContactsService/DeleteUserResponse")]
		bool DeleteUser(CalendarService.DTO.UserDetailDTO user);
		
		[OperationContractAttribute(Action="CalendarService/IContactsService/GetUserListForReference", ReplyAction="CalendarService/IContactsService/GetUserListForReferenceResponse")]
		CalendarService.DTO.UserRefDTO[] GetUserListForReference();
	}
