namespace App.Properties
{
    /// <summary>
    /// The texts BCSettings.xaml reads through x:Static. Their original values are not in the
    /// repository; each is its name in plain words. Public, as x:Static needs.
    /// </summary>
    public static class Resources
    {
        public const string OK1 = "OK";
        public const string Cancel2 = "Cancel";
        public const string GeneralTab = "General";
        public const string IncomeTab = "Income";
        public const string ExpenseTab = "Expense";
        public const string EnableRndOff = "Enable round off";
        public const string OneChargeDescMsg = "One charge description";
        public const string MultipleChargeDescMsg = "Multiple charge description";
        public const string EnableAgent = "Enable agent";
        public const string Column_POSAcctId = "POS account id";
        public const string Column_AcctCode = "Account code";
        public const string Column_TaxCode = "Tax code";
        public const string AdditionalChargeLbl = "Additional charge";
        public const string NotesTempTab = "Notes templates";
        public const string ChargeTypeMsg = "Charge type";
        public const string NotesTemplateMsg = "Notes template";
        public const string BCSettings = "Settings";
    }
}
