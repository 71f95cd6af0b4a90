/*
 * Translates a fixed set of month names and transaction field names into display text from
 * LocalizedStrings. Any other name passes through unchanged, so the caller always gets some label
 * back rather than an error or an empty value.
 */
using App;

static class FieldResolver
{
    /// <summary>
    /// Matching is ordinal and case-sensitive, as C# string switches are: "january" reaches the
    /// default and comes back exactly as typed. A null name also reaches the default and is
    /// returned as null.
    /// </summary>
    internal static string ResolveField(string fieldName)
    {
        switch (fieldName)
        {
            case "February": return LocalizedStrings.GetText2130847925();
            case "January": return LocalizedStrings.GetText2130847973();
            case "December": return LocalizedStrings.GetText2130851827();
            case "November": return LocalizedStrings.GetText2130846092();
            case "October": return LocalizedStrings.GetText2130894777();
            case "September": return LocalizedStrings.GetText2130839173();
            case "August": return LocalizedStrings.GetText2130849362();
            case "July": return LocalizedStrings.GetText2130839008();
            case "June": return LocalizedStrings.GetText2130848025();
            case "May": return LocalizedStrings.GetText2130848057();
            case "April": return LocalizedStrings.GetText2130894311();
            case "Type": return LocalizedStrings.Type;
            case "Category": return LocalizedStrings.Category;
            case "Title": return LocalizedStrings.Title;
            case "Date": return LocalizedStrings.Date;
            case "TransactionDate": return LocalizedStrings.TransactionDate;
            case "DueDate": return LocalizedStrings.DueDate;
            case "Contact": return LocalizedStrings.Contact;
            case "ReceiptNo": return LocalizedStrings.ReceiptNo;
            case "ReferenceNo": return LocalizedStrings.ReferenceNo;
            case "Amount": return LocalizedStrings.Amount;
            case "Tax": return LocalizedStrings.Tax;
            case "SubTotal": return LocalizedStrings.GetText2130837775();
            case "RemainingAmount": return LocalizedStrings.GetText2130837933();
            case "CreditAvailable": return LocalizedStrings.GetText2130893956();
            case "AdditionalTax": return LocalizedStrings.GetText2130845933();
            case "AdditionalCharges1": return LocalizedStrings.GetText2130845950();
            case "AdditionalCharges2": return LocalizedStrings.GetText2130851959();
            case "DueAmount": return LocalizedStrings.DueAmount;
            case "Discount": return LocalizedStrings.GetText2130893750();
            case "Quantity": return LocalizedStrings.Text2130894623;
            case "Description": return LocalizedStrings.GetText2130894651();
            // Returning the input itself means a field name not listed here shows untranslated
            // instead of failing.
            default: return fieldName;
        }
    }
}
