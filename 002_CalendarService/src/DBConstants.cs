using System;
using System.Collections.Generic;

namespace CalendarService
{
    /// <summary>
    /// CalendarService.GUIDDataEntity is the base class for persistent classes with Guid as the key. It contains a Guid Id field
    /// to hold the primary key of the Table/Persistent Object. Also it contains the fields to store the created, modified
    /// and active state of the Object.
    /// </summary>
    public abstract class GUIDDataEntity
    {
        internal Guid Id { get; set; }
        internal User CreatedBy { get; set; }
        internal Int64 CreatedOn { get; set; }
        internal User LastModifiedBy { get; set; }
        internal Int64 LastModifiedOn { get; set; }
        internal Boolean IsActive { get; set; }
    }

    /// <summary>
    /// CalendarService.DataEntity is the base class for persistent classes with Int64 as the key. It contains a Int64 Id field
    /// to hold the primary key of the Table/Persistent Object. Also it contains the fields to store the created, modified
    /// and active state of the Object.
    /// </summary>
    public abstract class DataEntity
    {
        internal Int64 Id { get; set; }
        internal User CreatedBy { get; set; }
        internal Int64 CreatedOn { get; set; }
        internal User LastModifiedBy { get; set; }
        internal Int64 LastModifiedOn { get; set; }
        internal Boolean IsActive { get; set; }
    }

    public class BankRecords : DataEntity
    {
        public PaymentMethod PaymentMethod { get; set; }
        public Int64 TransactionDate { get; set; }
        public BankTransactionType TransactionType { get; set; }
        public double Amount { get; set; }
        public String Remarks { get; set; }
    }
    public class BankAccount : DataEntity
    {
        public String BankAccountType { get; set; }
        public String AccountNumber { get; set; }
        public String BankName { get; set; }
        public String IFSCCode { get; set; }
        public String SWIFTCode { get; set; }
        public String BankAddress { get; set; }
        public Boolean IsDefault { get; set; }
        public IList<BankRecords> BankRecords { get; set; }
    }
    /// <summary>
    /// Holds one display name per supported language (EN, FR, ES); adding a language means a new
    /// column.
    /// </summary>
    public class BankTransactionType
    {
        public Int64 TypeId { get; set; }
        public string TypeName { get; set; }
        public string DisplayName_EN { get; set; }
        public string DisplayName_FR { get; set; }
        public string DisplayName_ES { get; set; }
        public Boolean IsActive { get; set; }
    }

    /// <summary>
    /// Page layout for barcode label sheets; added to the schema by the 1.1 upgrade.
    /// </summary>
    public class BarCodePageSettings
    {
        public Int64 Id { get; set; }
        public String PaperType { get; set; }
        public double PaperWidth { get; set; }
        public double PaperHeight { get; set; }

        // Page margins
        public double LeftMargin { get; set; }
        public double RightMargin { get; set; }
        public double TopMargin { get; set; }
        public double BottomMargin { get; set; }

        public double HorizontalGap { get; set; }
        public double VerticalGap { get; set; }

        public int BarCodeOrientation { get; set; }
        public Int32 ColumnsCount { get; set; }
        public Int32 RowsCount { get; set; }
    }

    /// <summary>
    /// The four font references each point to a FontDetails row, matching the foreign keys created
    /// in the 1.0 upgrade.
    /// </summary>
    public class PrintFormat
    {
        public Int64 Id { get; set; }
        public Int32 HeaderPrintOption { get; set; }

        //Company Logo
        public String LogoFile { get; set; }
        public double LogoHeight { get; set; }
        public double LogoWidth { get; set; }
        public String LogoAlignment { get; set; }

        //Font Details
        public FontDetails CompanyHeaderFont { get; set; }
        public FontDetails AddressFont { get; set; }
        public FontDetails TermsAndConditionsFont { get; set; }
        public FontDetails DefaultFont { get; set; }

        /// <summary>
        /// Digits after the decimal point in printed amounts. Not stored (the PrintFormat table has
        /// no column for it and no screen edits it), so every format prints two.
        /// </summary>
        public Int32 DecimalDigits { get { return 2; } }
    }

    public class FontDetails
    {
        public Int64 Id { get; set; }
        public String FontFamily { get; set; }
        public double FontSize { get; set; }
        public String FontWeight { get; set; }
        public String FontColor { get; set; }
        public String HorizontalAlignment { get; set; }
    }

    /// <summary>
    /// EntityType and EntityId together name the owning record without a foreign key, so nothing
    /// enforces that it exists.
    /// </summary>
    public class NotesTemplate
    {
        public Int64 Id { get; set; }
        public String TemplateText { get; set; }
        public Boolean IsActive { get; set; }
        public String EntityType { get; set; }
        public Int64 EntityId { get; set; }
    }

    public class DiscountCode
    {
        public Int64 DiscountCodeId { get; set; }
        public String CodeName { get; set; }
        public String Description { get; set; }
        public double DiscountRate { get; set; }
        public Boolean IsActive { get; set; }
        public Boolean CanDelete { get; set; }
    }
}
