/*
 * Shared display labels and numeric settings, set once by the static constructor on first use of
 * the class. The labels come from LocalizedStrings and the resource table, so they hold whatever
 * those returned at that moment, and later changes there are not picked up. Every field is public
 * and not readonly, so any code can overwrite a value for the rest of the run.
 */
using App;

public static class RoleLevels
{
    static RoleLevels()
    {
        NoneLabel          = App.LocalizedStrings.GetText2130837676();
        // AllLabel is the text of the All entry that ContactService2 puts first in its filter
        // options.
        AllLabel           = App.LocalizedStrings.GetText2130839347();
        PendingStatus      = App.LocalizedStrings.GetText2130850682();
        PaidStatus         = App.LocalizedStrings.GetText2130850035();
        OverdueStatus      = App.LocalizedStrings.GetText2130850125();
        DraftStatus        = App.LocalizedStrings.GetText2130853055();
        ActiveStatus       = App.LocalizedStrings.GetText2130853261();
        InactiveStatus     = App.LocalizedStrings.GetText2130853290();
        InvoiceType        = App.LocalizedStrings.GetText2130853212();
        BillType           = App.LocalizedStrings.GetText2130853347();
        CreditNoteType     = App.LocalizedStrings.GetText2130853318();
        ReceivableType     = App.LocalizedStrings.GetText2130853240();
        PayableType        = App.LocalizedStrings.GetText2130853183();

        VoidStatus = App.LocalizedStrings.GetText2130850002();
        ResourceKey  = ResourceStrings.rd(2130856897);
        // Taken from CalendarService.Constants rather than from the localized strings.
        ProductItemType = CalendarService.Constants.product;

        // Fixed numbers that are not read from configuration. Changing one here changes the
        // starting value for every reader.
        MinimumAmount = 0;
        PageSize = 100;
        RetryDelayMs = 500;
        TimeoutMs = 1000;
        ReconnectDelayMs = 1000;
        CacheDurationMs = 700;
        BatchWaitMs = 500;
        ChunkSize = 100;
    }

    #region Static Data

    public static string    NoneLabel;
    public static string    AllLabel;
    public static string    PendingStatus;
    public static string    PaidStatus;
    public static string    OverdueStatus;
    public static string    DraftStatus;
    public static string    ActiveStatus;
    public static string    InactiveStatus;
    public static string    InvoiceType; 
    public static string    BillType;
    public static string    CreditNoteType;
    public static string    ReceivableType;
    public static string    PayableType;
    public static string    VoidStatus;
    public static string    ResourceKey;
    // The item type whose new items track inventory.
    public static string    ProductItemType;

    #endregion   

    #region Usuage Values

    public static long      MinimumAmount;
    public static long      PageSize;
    public static long      RetryDelayMs;
    public static long      TimeoutMs;
    public static long      ReconnectDelayMs;
    public static long      CacheDurationMs;
    public static long      BatchWaitMs;
    public static long      ChunkSize;

    #endregion    
}
