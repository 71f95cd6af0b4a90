/*
 * Reads and saves the stored page settings through the contacts service. Each method opens a new
 * service, makes one call, closes the service and then returns the result.
 */
using CalendarService;
using log4net;

/// <summary>
/// Service calls for the stored invoice print format and barcode label page settings. Either may
/// be null when none is stored yet.
/// </summary>
internal static class PageSettingsStore
{
    static readonly ILog log = LogManager.GetLogger(typeof(PageSettingsStore));

    internal static PrintFormat GetPrintFormat()
    {
        log.Info("GetPrintFormat");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        PrintFormat output = communicator.GetPrintFormat();
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }

    internal static BarCodePageSettings LoadBarCodeSetting()
    {
        // The log text names the service operation, not this method, so here it reads
        // GetBarCodePageSettings.
        log.Info("GetBarCodePageSettings");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        BarCodePageSettings output = communicator.GetBarCodePageSettings();
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }

    internal static BarCodePageSettings SaveBarCodeSetting(BarCodePageSettings settings)
    {
        log.Info("SaveBarCodePageSettings");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        // The method returns the settings the service sends back after saving, not the object
        // passed in.
        BarCodePageSettings output = communicator.SaveBarCodePageSettings(settings);
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }
}
