/*
 * Each method wraps a single call on a contacts service client for company details, company email
 * settings or domain data. It logs a start message, gets a fresh client from
 * ContactsServiceProvider, makes one get or save call, closes that client and logs a completion
 * message. Every method opens its own client, and the logger is the only state the methods share.
 */
using CalendarService.DTO;
using log4net;

internal static class EmailSettingsService
{
	/// <summary>
	/// The logger name is read from the resource string table rather than written as a literal.
	/// </summary>
	private static readonly ILog Log = LogManager.GetLogger(ResourceStrings.GetString(2130865690));

	internal static CompanyInfoDTO GetCompanyInfo()
	{
		EmailSettingsService.Log.Info(ResourceStrings.GetString(2130865907));
		IContactsService service = ContactsServiceProvider.CreateService();
		// The result is held in a local so that the client can be closed before the value is
		// returned.
		CompanyInfoDTO result = service.GetCompanyDetail();
		ContactsServiceProvider.CloseService(service);
		EmailSettingsService.Log.Info(ResourceStrings.GetString(2130865881));
		return result;
	}

	internal static void SaveCompanyInfo(CompanyInfoDTO companyInfo)
	{
		EmailSettingsService.Log.Info(ResourceStrings.GetString(2130865854));
		IContactsService service = ContactsServiceProvider.CreateService();
		// Company details are saved together with the current session user, unlike the email and
		// domain saves, which pass only the DTO.
		service.SaveCompanyDetail(companyInfo, CurrentSession.GetCurrentUser());
		ContactsServiceProvider.CloseService(service);
		EmailSettingsService.Log.Info(ResourceStrings.GetString(2130866021));
	}

	internal static CompanyEmailDTO GetCompanyEmail()
	{
		EmailSettingsService.Log.Info(ResourceStrings.GetString(2130865995));
		IContactsService service = ContactsServiceProvider.CreateService();
		CompanyEmailDTO result = service.GetCompanyEmailDetail();
		ContactsServiceProvider.CloseService(service);
		EmailSettingsService.Log.Info(ResourceStrings.GetString(2130865974));
		return result;
	}

	internal static DomainInfoDTO[] GetDomainTypes()
	{
		EmailSettingsService.Log.Info(ResourceStrings.GetString(2130866144));
		IContactsService service = ContactsServiceProvider.CreateService();
		// The array from the service is returned as it comes, with no null or empty check here.
		DomainInfoDTO[] result = service.GetDomainTypeList();
		ContactsServiceProvider.CloseService(service);
		EmailSettingsService.Log.Info(ResourceStrings.GetString(2130866117));
		return result;
	}

	internal static void SaveCompanyEmail(CompanyEmailDTO cem)
	{
		EmailSettingsService.Log.Info(ResourceStrings.GetString(2130866089));
		IContactsService service = ContactsServiceProvider.CreateService();
		service.SaveCompanyEmailDetail(cem);
		ContactsServiceProvider.CloseService(service);
		EmailSettingsService.Log.Info(ResourceStrings.GetString(2130866069));
	}

	internal static void SaveDomainInfo(DomainInfoDTO dom)
	{
		EmailSettingsService.Log.Info(ResourceStrings.GetString(2130865216));
		IContactsService service = ContactsServiceProvider.CreateService();
		service.SaveDomainDetail(dom);
		ContactsServiceProvider.CloseService(service);
		EmailSettingsService.Log.Info(ResourceStrings.GetString(2130865190));
	}
}
