/*
 * Drives DataService and TaskService the way the accounts windows do, then reads back through the
 * same services to check what was stored. Every test creates its own records and finds them again
 * by a name or number it chose, using Contains or Single rather than counting whole lists, because
 * all of them write to the same store. Records seeded in the store, such as the Sales category, an
 * item and the currencies, are used as found. The "Service" collection keeps these tests from
 * running in parallel with other classes in that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalendarService;
using CalendarService.DTO;
using Xunit;

namespace BusinessCalendarApp.Tests
{
    /// <summary>
    /// The accounts jobs through the client's DataService and TaskService as their windows call
    /// them: the settings lists, items and transactions.
    /// </summary>
    [Collection("Service")]
    public class AccountsJobTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this login and profile check run before
        /// every test.
        /// </summary>
        public AccountsJobTests()
        {
            // Login is given the MD5 hash of the password, not the plain text.
            CurrentSession.Login("admin", CryptoHelper.ComputeMd5Hash("admin"));
            // The main window opens the setup wizard until a company profile is stored; the tax
            // codes follow its country.
            if (EmailSettingsService.GetCompanyInfo() == null)
            {
                // Id -1 is the value these tests give every new record. The first country
                // ContactService2 returns becomes the company's country.
                EmailSettingsService.SaveCompanyInfo(new CompanyInfoDTO { Id = -1, Name = "Mill Lane Traders", Country = ContactService2.GetCountries().First() });
            }
        }

        [Fact]
        public void TheTransactionSettingsWindowSavesCategoriesSettingsChargesAndNotes()
        {
            // First throws if no transaction type's TypeName equals Constants.income.
            TransactionType income = DataService.GetTransactionTypes(true).First(t => t.TypeName == Constants.income);
            DataService.SaveTransactionCategories(new[] { new TransactionCategory { CategoryName = "Repairs", DisplayName_EN = "Repairs", TransactionType = income, IsActive = true } });
            // The category is read back to learn its stored TransactionCategoryId, which the notes
            // template below is keyed by. Single throws if no category, or more than one, is named
            // Repairs.
            TransactionCategory repairs = DataService.GetTransactionCategories(true).Single(c => c.CategoryName == "Repairs");
            TransactionSettings settings = DataService.GetTransactionSettings(true);
            settings.DocumentHeader = "Tax invoice";
            // As the window opened for expense saves them (UpdateExpenseTS); the seed has 2, off, off.
            settings.AdditionalChargesCountExpense = 1;
            settings.IncludeAgentInfoExpense = true;
            settings.EnableRoundOffExpense = true;
            // All four edited fields are saved together in one SaveSettings call, and the
            // assertion below reads them back from a fresh GetTransactionSettings.
            DataService.SaveSettings(settings);
            DataService.SaveAdditionalCharges(new List<AdditionalChargesLabel> { new AdditionalChargesLabel { DisplayName_EN = "Freight", IsActive = true } });
            // BCSettings keys a category's notes template by this entity type and the category id.
            DataService.SaveNotesTemplates(new List<NotesTemplate> { new NotesTemplate { EntityType = ResourceStrings.rd(2130865009), EntityId = repairs.TransactionCategoryId, TemplateText = "Parts extra.", IsActive = true } });

            TransactionSettings stored = DataService.GetTransactionSettings(true);
            // Assert.Equal compares the boxed elements with Equals, so each literal must have the
            // property's own type. The 1 must stay an int literal, because a boxed long 1 would
            // not equal a boxed int 1.
            Assert.Equal(new object[] { "Tax invoice", 1, true, true },
                new object[] { stored.DocumentHeader, stored.AdditionalChargesCountExpense, stored.IncludeAgentInfoExpense, stored.EnableRoundOffExpense });
            Assert.Contains(DataService.GetAdditionalCharges(true), c => c.DisplayName_EN == "Freight");
            // The template is found by the category id it was saved under, not by its text.
            Assert.Equal("Parts extra.", DataService.GetNotesTemplates(true).Single(n => n.EntityId == repairs.TransactionCategoryId).TemplateText);
        }

        [Fact]
        public void TheSmallListWindowsSaveTheirLists()
        {
            // A new bank account uses Id -1 like the other DTOs in these tests, while the entity
            // lists below are saved without an id.
            DataService.SaveBankAccounts(new[] { new BankAccountDTO { Id = -1, BankName = "Mill Bank", AccountNumber = "0042", BankAccountType = "Current", IsActive = true } });
            DataService.SaveTaxCodes(new[] { new TaxCode { CodeName = "Cess", Description = "Cess", TaxRate = 1, IsActive = true } });
            DataService.SaveDiscountCodes(new[] { new DiscountCode { CodeName = "Trade", Description = "Trade", DiscountRate = 10, IsActive = true } });
            DataService.SavePaymentMethods(new[] { new PaymentMethod { PaymentName = "Voucher", DisplayName_EN = "Voucher", IsActive = true } });
            DataService.SaveUnitsOfMeasure(new List<UnitOfMeasure> { new UnitOfMeasure { Unit = "crate", IsActive = true } });
            TaskService.SaveTaskTypes(new[] { new TaskType { TypeName = "Delivery", DisplayName_EN = "Delivery", IsActive = true } });

            Assert.Contains(DataService.GetBankAccounts(true), b => b.AccountNumber == "0042");
            Assert.Contains(DataService.GetAllTaxCodeList(true), t => t.CodeName == "Cess");
            Assert.Contains(DataService.GetDiscountCodes(true), d => d.CodeName == "Trade");
            Assert.Contains(DataService.GetPaymentMethods(true), p => p.PaymentName == "Voucher");
            Assert.Contains(DataService.GetUnitOfMeasure(true), u => u.Unit == "crate");
            Assert.Contains(TaskService.GetTaskTypes(true), t => t.TypeName == "Delivery");
            // No currency is saved in this test, so only a non-empty list is checked, and that
            // relies on currencies already in the store.
            Assert.NotEmpty(DataService.GetCurrencyList(true));
        }

        [Fact]
        public void AnItemIsSavedListedAndReadThroughDataService()
        {
            // As ItemEditWindow saves a new item: a type, a tax code of the company's country, a unit.
            TaxCode tax = DataService.GetAllTaxCodeList(true).First();
            // StockUpdated is set with CurrentStock. The type, tax code and unit are each the
            // first the store lists.
            DataService.PersistItem(new ItemDTO
            {
                Id = -1, Name = "Hinge", Rate = 4.5, IsActive = true, ItemType = DataService.GetAllItemTypeList(true).First(),
                TaxCode = tax, UnitOfMeasure = DataService.GetUnitOfMeasure(true).First(),
                ShortName = "HNG", Description = "Brass hinge", CurrentStock = 12, StockUpdated = true
            });

            // The new item's id is learnt only after saving, so it is found by name in
            // FetchServiceItems and then read in full through GetItem.
            ItemDTO listed = DataService.FetchServiceItems().Single(i => i.Name == "Hinge");
            ItemDTO stored = DataService.GetItem(listed.Id);
            // 4.5 and 12.0 are double literals, so that each boxed value is compared with the
            // property's own type. A boxed int 12 would not equal a stored double.
            Assert.Equal(new object[] { 4.5, tax.TaxCodeId, "HNG", "Brass hinge", 12.0 },
                new object[] { stored.Rate, stored.TaxCode.TaxCodeId, stored.ShortName, stored.Description, stored.CurrentStock });
        }

        [Fact]
        public void ATransactionIsSavedListedReadAndDeletedThroughDataService()
        {
            // The seeded Sales category supplies the transaction type as well, so type and
            // category agree.
            TransactionCategory sales = DataService.GetTransactionCategories(true).First(c => c.CategoryName == "Sales");
            ItemDTO item = DataService.FetchServiceItems().First();
            // An unsaved transaction has Guid.Empty as its Id, whereas the other records use the
            // int -1. It has one line of 2 at 10 and a payment of 5.
            var sale = new TransactionDetailDTO
            {
                Id = Guid.Empty, Title = "Counter sale", TransactionType = sales.TransactionType, TransactionCategory = sales,
                IsActive = true, TransactionDate = DateTime.Today, DueDate = DateTime.Today.AddDays(7),
                LineItems = new List<LineItemDTO> { new LineItemDTO { Item = item, Description = "Hinges", Quantity = 2, Rate = 10 } },
                PaymentDetails = new List<PaymentDetailDTO> { new PaymentDetailDTO { Amount = 5, PaymentDate = DateTime.Today, PaymentMethod = DataService.GetPaymentMethods(false).First() } }
            };
            DateTime? raised = null;
            // The handler keeps the start date of the last range event. If no event fires, raised
            // stays null and the assertion below fails.
            EventHandler<DateRangeEventArgs> onChange = (s, e) => raised = e.GetStartDate();
            DataService.GetInstance().AddRangeHandler(onChange);
            TransactionDetailDTO saved = DataService.SaveTransaction(sale, null);
            // The handler is removed right after the save, so events from later work cannot
            // overwrite raised.
            DataService.GetInstance().RemoveRangeHandler(onChange);

            // The event's range starts at the due date, not the transaction date. With a sale
            // dated today and due in seven days, raised must be today plus seven days.
            Assert.Equal(saved.DueDate, raised);
            Assert.Contains(DataService.GetAllTransactions(), t => t.Id == saved.Id);
            TransactionDetailDTO stored = DataService.GetTransactionDetail(saved.Id);
            // 5.0 is a double, so it matches the stored Amount under Equals.
            Assert.Equal(new object[] { "Hinges", 5.0 }, new object[] { stored.LineItems.Single().Description, stored.PaymentDetails.Single().Amount });

            DataService.DeleteTransaction(stored);
            // After deletion the id is no longer in GetAllTransactions.
            Assert.DoesNotContain(DataService.GetAllTransactions(), t => t.Id == saved.Id);
        }
    }
}
