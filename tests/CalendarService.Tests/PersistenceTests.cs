/*
 * Calls ContactsServiceImpl directly, in process, on the SQLite file shared through the "Database"
 * collection. It covers seeding, login, reopening, the upgrade from schema 1.1, and whether saves
 * keep fields the caller did not touch. Tests add rows to the same file in any order. They
 * therefore find their own rows by title or name, and check seeded counts with "at least" where
 * other tests can add more.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using CalendarService.DTO;
using CalendarService.DataAccessLayer;
using CalendarService.Filter;
using Xunit;

namespace CalendarService.Tests
{
    [Collection("Database")]
    public class PersistenceTests
    {
        private readonly DatabaseFixture db;
        /// <summary>
        /// The implementation reads through the PersistenceManager singleton. It therefore uses
        /// whichever file SetDatabaseFile last selected.
        /// </summary>
        private readonly ContactsServiceImpl service = new ContactsServiceImpl();

        public PersistenceTests(DatabaseFixture db)
        {
            this.db = db;
        }

        /// <summary>
        /// Logs admin in again on each call, so every caller gets a newly read user DTO.
        /// </summary>
        private UserDetailDTO Admin()
        {
            return service.Login("admin", DatabaseFixture.AdminPassword);
        }

        [Fact]
        public void SeededAdminLogsInWithTheStoredPasswordOnly()
        {
            // The user name is given in capitals yet resolves to the stored lowercase admin.
            UserDetailDTO admin = service.Login("ADMIN", DatabaseFixture.AdminPassword);

            Assert.Equal("admin", admin.UserName);
            Assert.Equal(Constants.AdminUserLevel, admin.UserRole.Level);
            Assert.Null(service.Login("admin", "wrong"));
        }

        [Fact]
        public void EveryMasterDataItemIsStored()
        {
            var assembly = typeof(PersistenceManager).Assembly;
            // Every embedded master data XML is checked. Its Item nodes are grouped by their Class
            // attribute, and each group must be matched by stored rows of that type.
            foreach (string resource in assembly.GetManifestResourceNames().Where(n => n.Contains(".MasterDataXML.")))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(assembly.GetManifestResourceStream(resource));
                foreach (var items in doc.GetElementsByTagName("Item").Cast<XmlNode>().GroupBy(n => n.Attributes["Class"].Value))
                {
                    // The type name is looked up ignoring case, and a missing type throws, so the
                    // test fails instead of skipping that group.
                    Type type = assembly.GetType("CalendarService." + items.Key, true, true);
                    // RetrieveAll is generic, so it is called through reflection with the type
                    // resolved from the XML.
                    var stored = (ICollection)typeof(PersistenceManager).GetMethod("RetrieveAll").MakeGenericMethod(type)
                        .Invoke(PersistenceManager.getInstance(), new object[] { null, true });
                    // The check uses at least, not equal, because other tests add rows of these
                    // types to the shared file.
                    Assert.True(stored.Count >= items.Count(), resource);
                }
            }
        }

        [Fact]
        public void ListOperationsReadTheSeededRows()
        {
            // India is looked up because the tax code list is read per country.
            long countryId = service.GetCountryList().First(c => c.CountryName == "India").CountryId;

            Assert.NotEmpty(service.GetCurrencyList());
            Assert.NotEmpty(service.GetContactTypeList());
            Assert.NotEmpty(service.GetTaskTypeList());
            Assert.NotEmpty(service.GetTaskStatusList());
            Assert.NotEmpty(service.GetTaskPriorityList());
            Assert.Equal(4, service.GetUserRoleList().Count);
            Assert.NotEmpty(service.GetUserList(0));
            Assert.NotEmpty(service.GetUserListForReference());
            Assert.NotEmpty(service.GetTransactionTypeList());
            Assert.NotEmpty(service.GetTransactionCategoryList());
            Assert.NotEmpty(service.GetTaxCodeList(countryId));
            Assert.NotEmpty(service.GetDiscountCodeList());
            Assert.NotEmpty(service.GetItemTypeList());
            Assert.NotEmpty(service.GetItemList());
            Assert.NotEmpty(service.GetPaymentMethodList());
            Assert.NotEmpty(service.GetUnitOfMeasureList());
            Assert.NotEmpty(service.GetAdditionalCharges());
            Assert.NotNull(service.GetTransactionSettings().HomeCurrency);
            Assert.NotEmpty(service.GetBankTransactionTypeList());
            Assert.NotEmpty(service.GetAppointmentTypeList());
            Assert.NotEmpty(service.GetAppointmentStatusList());
            Assert.NotEmpty(service.GetAppointmentPriorityList());
            Assert.NotEmpty(service.GetAppointmentCategoryList());
            Assert.NotEmpty(service.GetAcceptanceTypeList());
            Assert.NotEmpty(service.GetDuesSourceList());
            // A newly created file must carry schema version 1.3, the same version the upgrade
            // test expects after upgrading.
            Assert.Equal("1.3", service.GetDeploymentInfo().SchemaVersion);
            Assert.NotEmpty(service.GetDomainTypeList());
            Assert.NotNull(service.GetNotesTemplate("Task"));
        }

        [Fact]
        public void OpeningTheFileAgainKeepsItsData()
        {
            // Opening an existing file runs CreateDBIfNotExist again. The role count staying at
            // four shows seeding is not repeated.
            db.Open();

            Assert.Equal(4, service.GetUserRoleList().Count);
            Assert.NotNull(Admin());
        }

        [Fact]
        public void AFileOfSchema11IsUpgradedAndKeepsItsTransactions()
        {
            // The upgrade backs up the installed company file first, so the old file stands there.
            string oldFile = db.DatabaseFile + ".1.1", installedFile = SQLiteConnector.companyFileName, backupFolder = SQLiteConnector.DataBackupFolder;
            // The connector's installed file name and backup folder are pointed at the old file
            // and the temp folder, so the upgrade's backup step works on this copy. The originals
            // are kept and restored in finally.
            SQLiteConnector.companyFileName = oldFile;
            SQLiteConnector.DataBackupFolder = System.IO.Path.GetTempPath();
            try
            {
                PersistenceManager.SetDatabaseFile(oldFile, "sqlite");
                PersistenceManager.CreateDBIfNotExist();
                // The sale is saved under the current schema before the file is turned back into
                // the 1.1 layout.
                Guid id = service.SaveTransaction(NewSale("before the upgrade"), Admin(), 0).Id;
                // These statements rename the transaction table, drop the bar code column and the
                // page settings table, rename the SSL column and set the version to 1.1.
                PersistenceManager.getInstance().ExecuteSQL(new List<string>
                {
                    "ALTER TABLE T_Transaction RENAME TO [Transaction]", "ALTER TABLE [Item] DROP COLUMN BarCode",
                    "DROP TABLE BarCodePageSettings", "ALTER TABLE DomainInfo RENAME COLUMN IsSSL TO SSL",
                    "UPDATE DeploymentInfo SET SchemaVersion='1.1'"
                });

                // Opening the file again finds version 1.1 and upgrades it.
                PersistenceManager.SetDatabaseFile(oldFile, "sqlite");
                PersistenceManager.CreateDBIfNotExist();

                Assert.Equal("1.3", service.GetDeploymentInfo().SchemaVersion);
                // The line description surviving the rename back shows that the upgrade keeps
                // existing transaction rows.
                Assert.Equal("before the upgrade", service.GetTransactionDetail(id, Admin(), 0).LineItems.Single().Description);
            }
            finally
            {
                // Restoring the statics and reopening the shared file matters for later tests in
                // the collection, which would otherwise run against the old file.
                SQLiteConnector.companyFileName = installedFile;
                SQLiteConnector.DataBackupFolder = backupFolder;
                db.Open();
                System.IO.File.Delete(oldFile);
            }
        }

        [Fact]
        public void SavingAUserKeepsThePasswordThatOnlyChangePasswordChanges()
        {
            UserRole normal = service.GetUserRoleList().First(r => r.Level == Constants.NormalUserLevel);
            // Id -1 marks the user as new.
            service.SaveUser(new UserDetailDTO { Id = -1, UserName = "clerk", Password = "p1", FirstName = "C", UserRole = normal });
            UserDetailDTO clerk = service.Login("clerk", "p1");
            clerk.FirstName = "Clerk";

            // The DTO returned by Login is saved back. Password p1 must still hold afterwards,
            // since ChangePassword below checks it as the old password.
            service.SaveUser(clerk);
            // The new password contains a NUL character and a single quote, so it must be stored
            // and compared exactly as given.
            service.ChangePassword(clerk.Id, "p1", "p\0'2");

            Assert.Null(service.Login("clerk", "p1"));
            Assert.Equal("Clerk", service.Login("clerk", "p\0'2").FirstName);
        }

        [Fact]
        public void SavingATaskKeepsItsCreatorAndGoogleId()
        {
            UserDetailDTO admin = Admin();
            service.SaveTask(new TaskDetailDTO
            {
                Id = -1, Title = "Call back", IsActive = true, DueDateTime = DateTime.UtcNow,
                Status = service.GetTaskStatusList()[0], Priority = service.GetTaskPriorityList()[0],
                TaskType = service.GetTaskTypeList()[0], AssignedTo = new UserRefDTO { Id = admin.Id }
            }, admin);
            // The task is found by its title, and Single requires exactly one such task in the
            // shared file.
            long id = service.GetTaskList(admin, new TaskFilter(), 0).Single(t => t.Title == "Call back").Id;
            // The Google task id is set through its own call, and the full resave below must not
            // drop it.
            service.UpdateGoogleTaskId(id, "g-1");

            // The detail is read and saved unchanged, which must keep both the Google id and the
            // creator.
            service.SaveTask(service.GetTaskDetail(id, admin), admin);

            TaskDetailDTO stored = service.GetTaskDetail(id, admin);
            Assert.Equal("g-1", stored.GoogleTaskId);
            Assert.Equal(admin.Id, stored.CreatedBy.Id);
        }

        [Fact]
        public void AppointmentAssignmentsCarryTheAppointmentIdAndKeepTheReply()
        {
            UserDetailDTO admin = Admin();
            service.SaveAppointment(new AppointmentDetailDTO
            {
                Id = -1, Title = "Review", IsActive = true, DueDateTime = DateTime.UtcNow, EndDateTime = DateTime.UtcNow.AddHours(1),
                Status = service.GetAppointmentStatusList()[0], Priority = service.GetAppointmentPriorityList()[0],
                Category = service.GetAppointmentCategoryList()[0], AppointmentType = service.GetAppointmentTypeList()[0],
                AssignedTo = new List<AppointmentAssignmentDTO> { new AppointmentAssignmentDTO { Id = -1, AssignedTo = new UserRefDTO { Id = admin.Id } } }
            }, admin);
            AppointmentDTO saved = service.GetAppointmentList(admin, new AppointmentFilter(), 0).Single(a => a.Title == "Review");
            AppointmentAssignmentDTO assignment = saved.AssignedTo.Single();
            // An assignment read back carries the appointment's id, not an id of its own.
            Assert.Equal(saved.Id, assignment.Id);

            assignment.AcceptanceType = service.GetAcceptanceTypeList().First(a => a.AcceptanceName == "Accept");
            // The reply is saved on its own first. The whole appointment is then saved again, and
            // that save must keep the reply.
            service.SaveAssignment(assignment, admin);
            service.SaveAppointment(service.GetAppointmentDetail(saved.Id, 0), admin);

            Assert.Equal("Accept", service.GetAppointmentDetail(saved.Id, 0).AssignedTo.Single().AcceptanceType.AcceptanceName);
        }

        [Fact]
        public void GroupTaxCodeRateIsTheSumOfItsMembers()
        {
            long india = service.GetCountryList().First(c => c.CountryName == "India").CountryId;
            // VAT and CST are India's seeded codes, and they become the members of the group.
            List<TaxCode> members = service.GetTaxCodeList(india).Where(c => c.CodeName == "VAT" || c.CodeName == "CST").ToList();

            service.SaveTaxCodeList(new List<TaxCode> { new TaxCode { CodeName = "VAT+CST", IsActive = true, GroupTax = members } });

            // The group's stored rate must equal the sum of its members' rates, whatever those
            // rates are.
            Assert.Equal(members.Sum(c => c.TaxRate), service.GetTaxCodeList(india).Single(c => c.CodeName == "VAT+CST").TaxRate);
        }

        [Fact]
        public void TransactionKeepsItsLinesInOrderThroughAnUpdateAndNumbersReceipts()
        {
            UserDetailDTO admin = Admin();
            // The first sale has two lines and the second has one. They are saved one after the
            // other, so their receipt numbers must be consecutive.
            TransactionDetailDTO first = service.SaveTransaction(NewSale("first", "second"), admin, 0);
            TransactionDetailDTO next = service.SaveTransaction(NewSale("third"), admin, 0);

            // Resaving the unchanged detail must not reorder, duplicate or renumber anything.
            service.SaveTransaction(service.GetTransactionDetail(first.Id, admin, 0), admin, 0);

            TransactionDetailDTO stored = service.GetTransactionDetail(first.Id, admin, 0);
            Assert.Equal(new[] { "first", "second" }, stored.LineItems.Select(l => l.Description));
            // The single payment of 25 shows the resave added no second payment.
            Assert.Equal(25, stored.PaymentDetails.Single().Amount);
            // The resaved sale keeps its receipt number, so the next sale's number is still
            // exactly one higher.
            Assert.Equal(stored.ReceiptNo + 1, next.ReceiptNo);
        }

        [Fact]
        public void PurgedTransactionTakesItsLinesAndPaymentsAlong()
        {
            UserDetailDTO admin = Admin();
            TransactionDetailDTO sale = service.SaveTransaction(NewSale("gone"), admin, 0);
            // The sale is deleted through the service first, then purged by id.
            service.DeleteTransaction(sale, admin);

            service.PurgeTransactions(new List<Guid> { sale.Id });

            Assert.Null(service.GetTransactionDetail(sale.Id, admin, 0));
            // Raw SQL counts the child rows directly, because the service returns nothing for a
            // purged transaction.
            Assert.Equal(0, Count("SELECT count(*) FROM LineItem WHERE Description='gone'"));
            Assert.Equal(0, Count("SELECT count(*) FROM PaymentDetail WHERE ReferenceNo='gone'"));
        }

        /// <summary>
        /// Each line is one unit at a rate of 10. The single payment of 25 uses the first
        /// description as its reference, which lets the purge test find it by that text.
        /// </summary>
        private TransactionDetailDTO NewSale(params string[] lines)
        {
            TransactionCategory sales = service.GetTransactionCategoryList().First(c => c.CategoryName == "Sales");
            ItemDTO item = service.GetItemList().First(i => i.Name == "General Service");
            return new TransactionDetailDTO
            {
                TransactionType = sales.TransactionType, TransactionCategory = sales, IsActive = true,
                TransactionDate = DateTime.UtcNow, DueDate = DateTime.UtcNow,
                LineItems = lines.Select(d => new LineItemDTO { Item = item, Description = d, Quantity = 1, Rate = 10 }).ToList(),
                PaymentDetails = new List<PaymentDetailDTO> { new PaymentDetailDTO { Amount = 25, ReferenceNo = lines[0], PaymentDate = DateTime.UtcNow, PaymentMethod = service.GetPaymentMethodList()[0] } }
            };
        }

        private static long Count(string sql)
        {
            // ExecuteQuery returns objects, and Convert.ToInt64 turns whatever numeric type the
            // count comes back as into a long.
            return Convert.ToInt64(PersistenceManager.getInstance().ExecuteQuery<object>(sql, null, null)[0]);
        }
    }
}
