/*
 * Runs the accounts operations of ContactsServiceImpl (set-up lists, tax and discount codes,
 * items, transactions and bank accounts) against one company file that every test in the
 * "Database" collection shares. Each test class instance makes a random eight-character tag and
 * adds it to the end of every name it saves. Tagged then cuts each returned list down to the rows
 * carrying that tag, so seeded rows and rows left by other tests don't change the counts and
 * orders asserted. The helpers at the end build users, items and transactions from seeded lookups:
 * India, the "Exempt" tax code, the "Nos" unit and the first payment method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalendarService.DTO;
using CalendarService.Filter;
using Xunit;

namespace CalendarService.Tests
{
    /// <summary>
    /// The accounts jobs (transaction set-up lists, items, transactions, bank accounts) called as
    /// the client calls them. Names carry a tag of their own, as the company file is shared.
    /// </summary>
    [Collection("Database")]
    public class AccountsJobTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own service object and
        /// its own tag.
        /// </summary>
        private readonly ContactsServiceImpl service = new ContactsServiceImpl();
        /// <summary>
        /// The "N" format has no hyphens, so the tag is eight hex digits such as "3f2a9c1b", which
        /// is safe to match with EndsWith.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly Country india;

        public AccountsJobTests(DatabaseFixture db)
        {
            // First throws if the seeded country list has no "India"; the helpers and several
            // tests depend on this country.
            india = service.GetCountryList().First(c => c.CountryName == "India");
        }

        [Fact]
        public void TransactionSettingsAndChargeLabelsAreSavedAndReadBack()
        {
            TransactionSettings settings = service.GetTransactionSettings();
            settings.SignatoryLabel = "Signed " + tag;
            service.SaveTransactionSettings(settings);
            service.SaveAdditionalChargesLabel(new List<AdditionalChargesLabel>
            {
                new AdditionalChargesLabel { DisplayName_EN = "Freight " + tag, IsActive = true },
                new AdditionalChargesLabel { DisplayName_EN = "Packing " + tag, IsActive = true }
            });
            // Tagged keeps the service's order, so Last picks "Packing" only while labels come
            // back in the order they were saved.
            AdditionalChargesLabel packing = Tagged(service.GetAdditionalCharges(), l => l.DisplayName_EN).Last();

            packing.IsActive = false;
            // Only the changed label is sent. The last assert expects it to be updated rather than
            // added, and an inactive label to drop out of GetAdditionalCharges.
            service.SaveAdditionalChargesLabel(new List<AdditionalChargesLabel> { packing });

            TransactionSettings stored = service.GetTransactionSettings();
            Assert.Equal("Signed " + tag, stored.SignatoryLabel);
            // The home currency was not touched, so saving the settings must keep it.
            Assert.Equal(settings.HomeCurrency.CurrencyId, stored.HomeCurrency.CurrencyId);
            Assert.Equal(new[] { "Freight " + tag }, Tagged(service.GetAdditionalCharges(), l => l.DisplayName_EN).Select(l => l.DisplayName_EN));
        }

        [Fact]
        public void TransactionTypesAndTheirCategoriesAreSavedAndReadBack()
        {
            service.SaveTransactionTypeList(new List<TransactionType> { new TransactionType { TypeName = "Transfer " + tag, TxnType = "T", IsActive = true } });
            TransactionType type = Tagged(service.GetTransactionTypeList(), t => t.TypeName).Single();

            service.SaveTransactionCategoryList(new List<TransactionCategory>
            {
                new TransactionCategory { CategoryName = "In " + tag, TransactionType = type, IsActive = true, IsBalanceSheetRelevant = true, DueDateGracePeriod = 15 },
                new TransactionCategory { CategoryName = "Out " + tag, TransactionType = type, IsActive = true }
            });

            List<TransactionCategory> categories = Tagged(service.GetTransactionCategoryList(), c => c.CategoryName);
            // The expected order is the save order, not alphabetical order, although both happen
            // to agree here.
            Assert.Equal(new[] { "In " + tag, "Out " + tag }, categories.Select(c => c.CategoryName));
            Assert.All(categories, c => Assert.Equal(type.TransactionTypeId, c.TransactionType.TransactionTypeId));
            // "Out" never set IsBalanceSheetRelevant, so it reads back as the default false.
            Assert.Equal(new[] { true, false }, categories.Select(c => c.IsBalanceSheetRelevant));
            Assert.Equal(15, categories[0].DueDateGracePeriod);
        }

        [Fact]
        public void UnitsOfMeasureAreSavedAndRenamed()
        {
            service.SaveUnitOfMeasure(new List<UnitOfMeasure> { new UnitOfMeasure { Unit = "Box " + tag, IsActive = true }, new UnitOfMeasure { Unit = "Crate " + tag, IsActive = true } });
            UnitOfMeasure box = Tagged(service.GetUnitOfMeasureList(), u => u.Unit).First();

            box.Unit = "Carton " + tag;
            service.SaveUnitOfMeasure(new List<UnitOfMeasure> { box });

            // Renaming must update the Box row in place. Two tagged units remain, not three.
            Assert.Equal(new[] { "Carton " + tag, "Crate " + tag }, Tagged(service.GetUnitOfMeasureList(), u => u.Unit).Select(u => u.Unit));
        }

        [Fact]
        public void TaxCodesAreListedForTheirCountryAndCodesUsedInAGroupAreNotSaved()
        {
            Country uk = service.GetCountryList().First(c => c.CountryName == "United Kingdom");
            service.SaveTaxCodeList(new List<TaxCode>
            {
                new TaxCode { CodeName = "GST " + tag, TaxRate = 9, Country = india, IsActive = true },
                new TaxCode { CodeName = "UK VAT " + tag, TaxRate = 20, Country = uk, IsActive = true }
            });
            TaxCode gst = Tagged(service.GetTaxCodeList(india.CountryId), c => c.CodeName).Single();

            gst.TaxRate = 12;
            gst.IsUsedInGroupTax = true;
            service.SaveTaxCodeList(new List<TaxCode> { gst });

            // GST was changed to 12 while flagged as used in a group tax. The stored rate must
            // stay 9, because such a code is not saved.
            Assert.Equal(9, Tagged(service.GetTaxCodeList(india.CountryId), c => c.CodeName).Single().TaxRate);
            Assert.Equal(new[] { "UK VAT " + tag }, Tagged(service.GetTaxCodeList(uk.CountryId), c => c.CodeName).Select(c => c.CodeName));
            // The seeded "Exempt" code is expected in the UK list as well as in India's.
            Assert.Contains(service.GetTaxCodeList(uk.CountryId), c => c.CodeName == "Exempt");
            // An unknown country id gives null rather than an empty list.
            Assert.Null(service.GetTaxCodeList(-5));

            TaxCode cgst = new TaxCode { CodeName = "CGST " + tag, TaxRate = 9, Country = india, IsActive = true, IsUsedInGroupTax = true };
            TaxCode sgst = new TaxCode { CodeName = "SGST " + tag, TaxRate = 9, Country = india, IsActive = true, IsUsedInGroupTax = true };
            // The group is listed before its members and holds a null entry. The expected rate 18
            // is 9 + 9 from CGST and SGST, with the null skipped. Both new members are stored even
            // though they are flagged as used in a group.
            service.SaveTaxCodeList(new List<TaxCode> { new TaxCode { CodeName = "Tax 18 " + tag, Country = india, IsActive = true, GroupTax = new List<TaxCode> { cgst, sgst, null } }, cgst, sgst });
            // GST still shows 9 from the refused update above. The sort makes the check
            // independent of list order.
            Assert.Equal(new[] { "CGST " + tag + " 9", "GST " + tag + " 9", "SGST " + tag + " 9", "Tax 18 " + tag + " 18" },
                Tagged(service.GetTaxCodeList(india.CountryId), c => c.CodeName).Select(c => c.CodeName + " " + c.TaxRate).OrderBy(s => s));
        }

        [Fact]
        public void DiscountCodesAreSavedAndReadBack()
        {
            service.SaveDiscountCodeList(new List<DiscountCode>
            {
                new DiscountCode { CodeName = "Trade " + tag, Description = "Trade discount", DiscountRate = 10, IsActive = true },
                new DiscountCode { CodeName = "Bulk " + tag, DiscountRate = 2.5, IsActive = true }
            });

            List<DiscountCode> codes = Tagged(service.GetDiscountCodeList(), c => c.CodeName);
            Assert.Equal(new[] { "Trade " + tag, "Bulk " + tag }, codes.Select(c => c.CodeName));
            // Bulk's 2.5 only passes if DiscountRate keeps fractions.
            Assert.Equal(new[] { 10, 2.5 }, codes.Select(c => c.DiscountRate));
            Assert.Equal("Trade discount", codes[0].Description);
        }

        [Fact]
        public void ItemsAreListedByTypeAndNameAndStockChangesOnlyWhenMarkedUpdated()
        {
            ItemType product = service.GetItemTypeList().Single(t => t.TypeName == "Product");
            ItemType work = service.GetItemTypeList().Single(t => t.TypeName == "Service");
            service.SaveItemList(new List<ItemDTO> { NewItem("Widget " + tag, work), NewItem("Advice " + tag, work), NewItem("Zinc " + tag, product) });

            List<ItemDTO> items = Tagged(service.GetItemList(), i => i.Name);
            // Expected order is by item type and then by name. Zinc, the only Product, comes
            // first, then the Services Advice and Widget.
            Assert.Equal(new[] { "Zinc " + tag, "Advice " + tag, "Widget " + tag }, items.Select(i => i.Name));
            // GetItem returns the full record, with the unit and tax code that NewItem filled.
            ItemDTO zinc = service.GetItem(items[0].Id);
            Assert.Equal("Nos", zinc.UnitOfMeasure.Unit);
            Assert.Equal("Exempt", zinc.TaxCode.CodeName);

            zinc.Rate = 3;
            zinc.CurrentStock = 40;
            zinc.StockUpdated = true;
            service.SaveItem(zinc);
            zinc.CurrentStock = 99;
            zinc.StockUpdated = false;
            // The second save sets stock to 99 but clears StockUpdated. The asserts below expect
            // the rate from the first save and stock of 40, so stock is written only when the flag
            // is set.
            service.SaveItem(zinc);

            ItemDTO stored = service.GetItem(zinc.Id);
            Assert.Equal(3, stored.Rate);
            Assert.Equal(40, stored.CurrentStock);
        }

        [Fact]
        public void PaymentMethodsAreSavedAndListedByName()
        {
            service.SavePaymentMethodList(new List<PaymentMethod>
            {
                new PaymentMethod { PaymentName = "Voucher " + tag, DisplayName_EN = "Voucher", IsActive = true },
                new PaymentMethod { PaymentName = "Barter " + tag, DisplayName_EN = "Barter", IsActive = true }
            });

            Assert.Equal(new[] { "Barter " + tag, "Voucher " + tag }, Tagged(service.GetPaymentMethodList(), m => m.PaymentName).Select(m => m.PaymentName));
        }

        [Fact]
        public void TransactionsMoveStockInBalanceSheetCategoriesAndARecategorisedOneIsRenumbered()
        {
            UserDetailDTO admin = Admin();
            ItemDTO zinc = NewItem("Zinc " + tag, service.GetItemTypeList().Single(t => t.TypeName == "Product"));
            service.SaveItemList(new List<ItemDTO> { zinc });
            zinc = Tagged(service.GetItemList(), i => i.Name).Single();
            zinc.CurrentStock = 10;
            zinc.StockUpdated = true;
            service.SaveItem(zinc);

            TransactionDetailDTO sale = service.SaveTransaction(NewTransaction("Sales", zinc, 3), admin, 0);
            service.SaveTransaction(NewTransaction("Purchase", zinc, 5), admin, 0);
            TransactionDetailDTO other = service.SaveTransaction(NewTransaction("Other Income", zinc, 4), admin, 0);
            service.SaveTransaction(NewTransaction("Invoice", zinc, 3), admin, 0);
            // Start 10, Sales 3 and Purchase 5 give 12 = 10 − 3 + 5. So Other Income and Invoice
            // leave stock alone. The edit below shows that Sales is the one that subtracts.
            Assert.Equal(12, service.GetItem(zinc.Id).CurrentStock);

            TransactionDetailDTO detail = service.GetTransactionDetail(sale.Id, admin, 0);
            Assert.Equal("Nos", detail.LineItems.Single().UnitOfMeasure);
            detail.LineItems[0].Quantity = 4;
            service.SaveTransaction(detail, admin, 0);
            // Raising the sale from 3 to 4 takes one more unit: 12 − 1 = 11.
            Assert.Equal(11, service.GetItem(zinc.Id).CurrentStock);

            detail = service.GetTransactionDetail(sale.Id, admin, 0);
            detail.TransactionCategory = Category("Other Income");
            service.SaveTransaction(detail, admin, 0);

            TransactionDetailDTO moved = service.GetTransactionDetail(sale.Id, admin, 0);
            // Moving the sale into Other Income gives it the number after the last Other Income
            // receipt, which is "other" plus one. Stock stays at 11.
            Assert.Equal(other.ReceiptNo + 1, moved.ReceiptNo);
            Assert.Equal("Other Income", moved.TransactionCategory.CategoryName);
            Assert.Equal("Nos", moved.LineItems.Single().UnitOfMeasure);
            Assert.Equal(11, service.GetItem(zinc.Id).CurrentStock);
        }

        [Fact]
        public void TransactionListShowsANormalUserOnlyTheirOwnAndFiltersByContactAndDate()
        {
            UserDetailDTO admin = Admin();
            UserDetailDTO clerk = NewUser(Constants.NormalUserLevel);
            service.SaveContactWithAddress(new ContactDetailDTO { Id = -1, FirstName = "Buyer " + tag, IsActive = true, ContactType = service.GetContactTypeList()[0] }, admin);
            ContactRefDTO buyer = service.GetContactListForReference(null).Single(c => c.FullName.Contains(tag));
            ItemDTO item = service.GetItemList().First(i => i.Name == "General Service");
            // A fixed date far from UtcNow keeps the other tests' transactions out of the date
            // range below.
            DateTime day = new DateTime(2001, 3, 4, 0, 0, 0, DateTimeKind.Utc);

            TransactionDetailDTO adminsSale = NewTransaction("Sales", item, 1);
            adminsSale.Contact = buyer;
            adminsSale.TransactionDate = day;
            Guid adminsId = service.SaveTransaction(adminsSale, admin, 0).Id;
            TransactionDetailDTO clerksSale = NewTransaction("Sales", item, 1);
            clerksSale.TransactionDate = day.AddDays(1);
            Guid clerksId = service.SaveTransaction(clerksSale, clerk, 0).Id;

            // The new clerk has exactly one transaction, so seeing only clerksId shows that a
            // normal user's list holds only their own rows.
            Assert.Equal(new[] { clerksId }, service.GetTransactionList(clerk, new TransactionFilter { IncludeDeleted = false }, 0).Select(t => t.Id));
            Assert.Equal(new[] { adminsId }, service.GetTransactionList(admin, new TransactionFilter { IncludeDeleted = false, ContactRef = buyer }, 0).Select(t => t.Id));
            // The range runs from an hour before the first sale to two days after it, so it covers
            // both sales. The ids are sorted because list order is not part of this check.
            Assert.Equal(new[] { adminsId, clerksId }.OrderBy(g => g), service.GetTransactionList(admin,
                new TransactionFilter { DateRangeStart = day.AddHours(-1), DateRangeEnd = day.AddDays(2) }, 0).Select(t => t.Id).OrderBy(g => g));
        }

        [Fact]
        public void ATransactionIsCompletedOnlyWhenPaymentsCoverItsCharges()
        {
            TransactionDetailDTO sale = NewTransaction("Sales", service.GetItemList().First(i => i.Name == "General Service"), 1);
            // Charges are 13: the line total of 10 plus an additional charge of 3. The single
            // payment of 10 leaves the sale incomplete until it is raised to 13.
            sale.LineItems[0].TotalAmount = 10;
            sale.PaymentDetails[0].Amount = 10;
            sale.AdditionalCharges1 = 3;
            Guid id = service.SaveTransaction(sale, Admin(), 0).Id;
            Assert.False(service.GetTransactionList(Admin(), new TransactionFilter(), 0).Single(t => t.Id == id).Completed);

            sale = service.GetTransactionDetail(id, Admin(), 0);
            sale.PaymentDetails[0].Amount = 13;
            service.SaveTransaction(sale, Admin(), 0);
            Assert.True(service.GetTransactionList(Admin(), new TransactionFilter(), 0).Single(t => t.Id == id).Completed);
        }

        [Fact]
        public void TransactionsAreDeletedByTheirCreatorOrAPowerUserRestoredAndPurgedOnlyWhenDeleted()
        {
            UserDetailDTO clerk = NewUser(Constants.NormalUserLevel);
            UserDetailDTO otherClerk = NewUser(Constants.NormalUserLevel);
            UserDetailDTO power = NewUser(Constants.PowerUserLevel);
            ItemDTO item = service.GetItemList().First(i => i.Name == "General Service");
            TransactionDetailDTO kept = service.SaveTransaction(NewTransaction("Sales", item, 1), clerk, 0);
            TransactionDetailDTO unpaid = NewTransaction("Sales", item, 1);
            // The second sale has no payment list at all, and it must still save.
            unpaid.PaymentDetails = null;
            TransactionDetailDTO purged = service.SaveTransaction(unpaid, clerk, 0);

            // A normal user who did not create the transaction cannot delete it, so it stays
            // active.
            service.DeleteTransaction(kept, otherClerk);
            Assert.True(service.GetTransactionDetail(kept.Id, clerk, 0).IsActive);
            service.DeleteTransaction(kept, power);
            service.DeleteTransaction(purged, clerk);
            Assert.Equal(new[] { false, false }, new[] { kept, purged }.Select(t => service.GetTransactionDetail(t.Id, clerk, 0).IsActive));
            // The creator sees both deleted rows, one deleted by the power user and one by
            // themselves. otherClerk sees none, since a normal user only sees their own.
            Assert.Equal(new[] { kept.Id, purged.Id }.OrderBy(g => g), service.GetTransactionList(clerk, new TransactionFilter { showOnlyDeleted = true }, 0).Select(t => t.Id).OrderBy(g => g));
            Assert.Empty(service.GetTransactionList(otherClerk, new TransactionFilter { showOnlyDeleted = true }, 0));

            service.SetActive(new List<Guid> { kept.Id });
            // kept was reactivated just before the purge, so only purged is removed; a transaction
            // is purged only while it is deleted.
            service.PurgeTransactions(new List<Guid> { kept.Id, purged.Id });
            service.UpdateGoogleTxnId(kept.Id, "g-" + tag);

            Assert.Null(service.GetTransactionDetail(purged.Id, clerk, 0));
            TransactionDTO listed = service.GetTransactionList(clerk, new TransactionFilter { IncludeDeleted = false }, 0).Single();
            Assert.Equal(kept.Id, listed.Id);
            Assert.Equal("g-" + tag, listed.GoogleTxnId);
        }

        [Fact]
        public void BankAccountsAreAddedAsTheClientSendsThemAndUpdatedInPlace()
        {
            UserDetailDTO admin = Admin();
            DateTime before = DateTime.UtcNow.AddMinutes(-1);
            service.SaveBankAccountList(new List<BankAccountDTO>
            {
                new BankAccountDTO { Id = 0, BankName = "North " + tag, AccountNumber = "1", IsActive = true },
                new BankAccountDTO { Id = 0, BankName = "South " + tag, AccountNumber = "2", IsActive = true }
            }, admin);
            List<BankAccountDTO> accounts = Tagged(service.GetBankAccountsList(), a => a.BankName);
            Assert.Equal(new[] { "North " + tag, "South " + tag }, accounts.Select(a => a.BankName));
            // CreatedOn is expected to be set by the service, some time after a minute before the
            // save.
            Assert.All(accounts, a => Assert.True(a.CreatedOn > before));
            BankTransactionType credit = service.GetBankTransactionTypeList().Single(t => t.TypeName == "Credit");
            service.SaveBankRecord(accounts[0].Id, new BankRecords { Amount = 7, TransactionType = credit }, admin);

            accounts[0].AccountNumber = "11";
            accounts[1].IsActive = false;
            // The same records are sent back. North is updated in place, and South, now inactive,
            // no longer appears in the tagged list.
            service.SaveBankAccountList(accounts, admin);

            BankAccountDTO north = Tagged(service.GetBankAccountsList(), a => a.BankName).Single();
            Assert.Equal("11", north.AccountNumber);
            Assert.Equal(admin.Id, north.LastModifiedBy.Id);
            // Read straight from PersistenceManager to show that the credit of 7 saved before the
            // update is still attached to the account.
            Assert.Equal(7, PersistenceManager.getInstance().RetrieveEquals<BankAccount>("Id", north.Id).Single().BankRecords.Single().Amount);
        }

        [Fact]
        public void CodesLabelsCategoriesUnitsAndPaymentMethodsCannotBeDeletedOnceInUse()
        {
            service.SaveAdditionalChargesLabel(new List<AdditionalChargesLabel> { new AdditionalChargesLabel { DisplayName_EN = "Label " + tag, IsActive = true } });
            service.SaveTransactionCategoryList(new List<TransactionCategory> { new TransactionCategory { CategoryName = "Fees " + tag, TransactionType = Category("Sales").TransactionType, IsActive = true } });
            service.SaveUnitOfMeasure(new List<UnitOfMeasure> { new UnitOfMeasure { Unit = "Unit " + tag, IsActive = true } });
            service.SaveTaxCodeList(new List<TaxCode> { new TaxCode { CodeName = "Tax " + tag, TaxRate = 1, Country = india, IsActive = true } });
            service.SaveDiscountCodeList(new List<DiscountCode> { new DiscountCode { CodeName = "Discount " + tag, DiscountRate = 1, IsActive = true } });
            service.SavePaymentMethodList(new List<PaymentMethod> { new PaymentMethod { PaymentName = "Method " + tag, IsActive = true } });
            // None of the six new records is in use yet, so all can be deleted.
            Assert.Equal(new[] { true, true, true, true, true, true }, CanDelete());

            ItemDTO item = NewItem("Gadget " + tag, service.GetItemTypeList()[0]);
            item.UnitOfMeasure = Tagged(service.GetUnitOfMeasureList(), u => u.Unit).Single();
            item.TaxCode = Tagged(service.GetTaxCodeList(india.CountryId), c => c.CodeName).Single();
            item.DiscountCode = Tagged(service.GetDiscountCodeList(), c => c.CodeName).Single();
            // The item takes the tagged unit, tax code and discount code, which puts those three
            // in use.
            service.SaveItemList(new List<ItemDTO> { item });
            TransactionDetailDTO fee = NewTransaction("Fees " + tag, Tagged(service.GetItemList(), i => i.Name).Single(), 1);
            fee.AdditionalChargesLabel1 = Tagged(service.GetAdditionalCharges(), l => l.DisplayName_EN).Single();
            fee.PaymentDetails[0].PaymentMethod = Tagged(service.GetPaymentMethodList(), m => m.PaymentName).Single();
            // The "Fees" category, the charge label and the payment method are put in use by this
            // transaction. All six flags must then turn false.
            service.SaveTransaction(fee, Admin(), 0);

            Assert.Equal(new[] { false, false, false, false, false, false }, CanDelete());
        }

        private bool[] CanDelete()
        {
            // The order is label, category, unit, tax code, discount code and payment method,
            // matching the two arrays asserted above.
            return new[]
            {
                Tagged(service.GetAdditionalCharges(), l => l.DisplayName_EN).Single().CanDelete,
                Tagged(service.GetTransactionCategoryList(), c => c.CategoryName).Single().CanDelete,
                Tagged(service.GetUnitOfMeasureList(), u => u.Unit).Single().CanDelete,
                Tagged(service.GetTaxCodeList(india.CountryId), c => c.CodeName).Single().CanDelete,
                Tagged(service.GetDiscountCodeList(), c => c.CodeName).Single().CanDelete,
                Tagged(service.GetPaymentMethodList(), m => m.PaymentName).Single().CanDelete
            };
        }

        private List<T> Tagged<T>(IEnumerable<T> list, Func<T, string> name)
        {
            // Names that are null are skipped, and the source order is kept, which the order
            // asserts rely on.
            return list.Where(x => name(x) != null && name(x).EndsWith(tag)).ToList();
        }

        private UserDetailDTO Admin()
        {
            // Logs in again on each call to get the admin's user record, with the password
            // DatabaseFixture holds.
            return service.Login("admin", DatabaseFixture.AdminPassword);
        }

        private UserDetailDTO NewUser(long level)
        {
            // Each call makes a fresh user name, so users never clash in the shared file. The role
            // is the first one with the given level.
            string name = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            service.SaveUser(new UserDetailDTO { Id = -1, UserName = name, Password = "pw", FirstName = name, IsActive = true, UserRole = service.GetUserRoleList().First(r => r.Level == level) });
            return service.Login(name, "pw");
        }

        private TransactionCategory Category(string name)
        {
            // Single throws if no category, or more than one, has this name.
            return service.GetTransactionCategoryList().Single(c => c.CategoryName == name);
        }

        private ItemDTO NewItem(string name, ItemType type)
        {
            // An Id of -1 marks a new item, as with the contact and users here.
            return new ItemDTO
            {
                Id = -1, Name = name, ItemType = type, IsActive = true, TrackInventory = true,
                TaxCode = service.GetTaxCodeList(india.CountryId).First(c => c.CodeName == "Exempt"),
                UnitOfMeasure = service.GetUnitOfMeasureList().First(u => u.Unit == "Nos")
            };
        }

        private TransactionDetailDTO NewTransaction(string category, ItemDTO item, double quantity)
        {
            TransactionCategory found = Category(category);
            // Builds one line of the given quantity at rate 10, with the tag as its description,
            // and one payment of 5 by the first payment method. Both dates are now, in UTC.
            return new TransactionDetailDTO
            {
                TransactionType = found.TransactionType, TransactionCategory = found, IsActive = true,
                TransactionDate = DateTime.UtcNow, DueDate = DateTime.UtcNow,
                LineItems = new List<LineItemDTO> { new LineItemDTO { Item = item, Description = tag, Quantity = quantity, Rate = 10, UnitOfMeasure = "Nos" } },
                PaymentDetails = new List<PaymentDetailDTO> { new PaymentDetailDTO { Amount = 5, PaymentDate = DateTime.UtcNow, PaymentMethod = service.GetPaymentMethodList()[0] } }
            };
        }
    }
}
