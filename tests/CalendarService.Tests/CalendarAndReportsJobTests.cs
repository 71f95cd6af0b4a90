/*
 * Tests the calendar, dues, deployment record, print and label layouts and reports of
 * ContactsServiceImpl and ReportServiceImpl against the one shared database. Each test creates its
 * own users and records through the client's calls. The helpers build users, appointments and
 * tasks, then find saved records again by title instead of using what the save call returns. The
 * report tests share one data set kept in a static field: whichever report test runs first saves
 * it, and later ones reuse it. Titles and names begin with "cal", so assertions can filter out
 * rows that other tests leave in the same file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using CalendarService.Common;
using CalendarService.DTO;
using CalendarService.Filter;
using Xunit;

namespace CalendarService.Tests
{
    /// <summary>
    /// Appointments, calendar views, dues, deployment record, print and label layouts and reports,
    /// called as the client calls them. Every test keeps to its own users, names and dates.
    /// </summary>
    [Collection("Database")]
    public class CalendarAndReportsJobTests
    {
        /// <summary>
        /// xUnit builds a fresh instance for each test, so each test gets its own service object,
        /// but they all reach the one database file the fixture opened.
        /// </summary>
        private readonly ContactsServiceImpl service = new ContactsServiceImpl();

        /// <summary>
        /// Logs in again on every call with the seeded password and returns the stored admin, whose
        /// Id and role the tests use as creator, assignee and report user.
        /// </summary>
        private UserDetailDTO Admin()
        {
            return service.Login("admin", DatabaseFixture.AdminPassword);
        }

        /// <summary>
        /// Takes the first role whose Level equals NormalUserLevel, saves the user as new with Id
        /// -1 and password "pw", then logs in so the returned DTO carries the Id the database gave
        /// it.
        /// </summary>
        private UserDetailDTO NewUser(string name)
        {
            UserRole normal = service.GetUserRoleList().First(r => r.Level == Constants.NormalUserLevel);
            service.SaveUser(new UserDetailDTO { Id = -1, UserName = name, Password = "pw", FirstName = name, UserRole = normal });
            return service.Login(name, "pw");
        }

        /// <summary>
        /// Builds an unsaved appointment ending one hour after its due time. Status, priority,
        /// category and type are each the first entry of their list. Each assignee becomes a new
        /// assignment (Id -1) that refers to the user by Id only.
        /// </summary>
        private AppointmentDetailDTO NewAppointment(string title, DateTime due, params UserDetailDTO[] assignees)
        {
            return new AppointmentDetailDTO
            {
                Id = -1, Title = title, IsActive = true, DueDateTime = due, EndDateTime = due.AddHours(1),
                Status = service.GetAppointmentStatusList()[0], Priority = service.GetAppointmentPriorityList()[0],
                Category = service.GetAppointmentCategoryList()[0], AppointmentType = service.GetAppointmentTypeList()[0],
                AssignedTo = assignees.Select(u => new AppointmentAssignmentDTO { Id = -1, AssignedTo = new UserRefDTO { Id = u.Id } }).ToList()
            };
        }

        /// <summary>
        /// Saves the appointment, then gets its Id by listing every appointment as admin and
        /// picking the one with this title. Single throws if any other record in the shared
        /// database already has the same title.
        /// </summary>
        private long SaveAppointment(string title, DateTime due, UserDetailDTO creator, params UserDetailDTO[] assignees)
        {
            service.SaveAppointment(NewAppointment(title, due, assignees), creator);
            // The admin listing is used because it includes appointments created by other users,
            // as the listing test below shows.
            return service.GetAppointmentList(Admin(), new AppointmentFilter(), 0).Single(a => a.Title == title).Id;
        }

        /// <summary>
        /// Like SaveAppointment but with one assignee, and returns nothing; callers look tasks up
        /// through calendar or reminder data.
        /// </summary>
        private void SaveTask(string title, DateTime due, UserDetailDTO creator, UserDetailDTO assignee)
        {
            service.SaveTask(new TaskDetailDTO
            {
                Id = -1, Title = title, IsActive = true, DueDateTime = due,
                Status = service.GetTaskStatusList()[0], Priority = service.GetTaskPriorityList()[0],
                TaskType = service.GetTaskTypeList()[0], AssignedTo = new UserRefDTO { Id = assignee.Id }
            }, creator);
        }

        /// <summary>
        /// Keeps only titles starting with "cal " and sorts them, so Assert.Equal compares a fixed
        /// order and ignores rows from other tests.
        /// </summary>
        private IEnumerable<string> AppointmentTitles(UserDetailDTO user)
        {
            return service.GetAppointmentList(user, new AppointmentFilter(), 0).Select(a => a.Title).Where(t => t.StartsWith("cal ")).OrderBy(t => t);
        }

        /// <summary>
        /// "cal Retired" is saved inactive so the type listing can be checked for leaving it out.
        /// </summary>
        [Fact]
        public void AppointmentTypesAndCategoriesInUseCannotBeDeletedAndInactiveTypesAreNotListed()
        {
            service.SaveAppointmentTypeList(new List<AppointmentType>
            {
                new AppointmentType { TypeName = "cal Visit", IsActive = true }, new AppointmentType { TypeName = "cal Retired", IsActive = false }
            });
            service.SaveAppointmentCategoryList(new List<AppointmentCategory>
            {
                new AppointmentCategory { CategoryName = "cal Blue", AppointmentColour = "#0000FF", IsActive = true },
                new AppointmentCategory { CategoryName = "cal Red", AppointmentColour = "#FF0000", IsActive = true }
            });
            AppointmentDetailDTO appointment = NewAppointment("cal typed", DateTime.UtcNow, Admin());
            appointment.AppointmentType = service.GetAppointmentTypeList().Single(t => t.TypeName == "cal Visit");
            appointment.Category = service.GetAppointmentCategoryList().Single(c => c.CategoryName == "cal Red");
            // Before any appointment uses it, the new type is still deletable; the later check
            // shows that saving one appointment clears that flag.
            Assert.True(appointment.AppointmentType.CanDelete);

            service.SaveAppointment(appointment, Admin());

            Assert.Equal(new[] { "cal Visit" }, service.GetAppointmentTypeList().Where(t => t.TypeName.StartsWith("cal")).Select(t => t.TypeName));
            Assert.False(service.GetAppointmentTypeList().Single(t => t.TypeName == "cal Visit").CanDelete);
            // Red is used by the saved appointment and Blue is not. Sorting makes the order fixed:
            // "cal Blue True" comes before "cal Red False".
            Assert.Equal(new[] { "cal Blue True", "cal Red False" }, service.GetAppointmentCategoryList()
                .Where(c => c.CategoryName.StartsWith("cal")).Select(c => c.CategoryName + " " + c.CanDelete).OrderBy(s => s));
        }

        [Fact]
        public void NormalUsersListOnlyAppointmentsAssignedToOrCreatedByThemAndOnlyTheCreatorDeletes()
        {
            // The three users set up every view: first is only an assignee, second is both an
            // assignee and a creator, and admin creates and is assigned.
            UserDetailDTO admin = Admin(), first = NewUser("cal-appt1"), second = NewUser("cal-appt2");
            long shared = SaveAppointment("cal shared", DateTime.UtcNow, admin, first, second);
            SaveAppointment("cal own", DateTime.UtcNow, second, admin);
            SaveAppointment("cal admin only", DateTime.UtcNow, admin, admin);

            // first was assigned only "cal shared", so "cal own" (second's) and "cal admin only"
            // stay hidden from them.
            Assert.Equal(new[] { "cal shared" }, AppointmentTitles(first));
            Assert.Equal(new[] { "cal own", "cal shared" }, AppointmentTitles(second));
            // Assert.Subset takes the superset first. The admin's titles must hold all three, and
            // may hold more "cal " titles left by other tests.
            Assert.Subset(new HashSet<string>(AppointmentTitles(admin)), new HashSet<string> { "cal admin only", "cal own", "cal shared" });
            AppointmentDetailDTO detail = service.GetAppointmentDetail(shared, 0);
            Assert.Equal(new[] { first.Id, second.Id }, detail.AssignedTo.Select(a => a.AssignedTo.Id).OrderBy(i => i));
            Assert.Equal(admin.Id, detail.CreatedBy.Id);

            // first is an assignee but not the creator, so this delete leaves the appointment
            // listed. The delete by the creator, admin, then removes it.
            service.DeleteAppointment(detail, first);
            Assert.Contains("cal shared", AppointmentTitles(first));
            service.DeleteAppointment(detail, admin);
            Assert.DoesNotContain("cal shared", AppointmentTitles(first));
        }

        [Fact]
        public void EachAssigneeRepliesForThemselvesAndTheGoogleIdSurvivesAnEdit()
        {
            UserDetailDTO admin = Admin(), first = NewUser("cal-reply1"), second = NewUser("cal-reply2");
            long id = SaveAppointment("cal review", DateTime.UtcNow, admin, first, second);
            AppointmentAssignmentDTO reply = service.GetAppointmentDetail(id, 0).AssignedTo.Single(a => a.AssignedTo.Id == first.Id);
            // Only first's assignment is changed and saved by first. second's reply is left unset,
            // so the later check can show that it stays null.
            reply.AcceptanceType = service.GetAcceptanceTypeList().First(a => a.AcceptanceName == "Decline");

            service.SaveAssignment(reply, first);
            // The Google Id holds a single quote and is set outside SaveAppointment. The re-save
            // of the full detail below must not lose it.
            service.UpdateGoogleAppointmentId(id, "g'6c");
            AppointmentDetailDTO detail = service.GetAppointmentDetail(id, 0);
            detail.Title = "cal review moved";
            service.SaveAppointment(detail, admin);

            AppointmentDetailDTO stored = service.GetAppointmentDetail(id, 0);
            Assert.Equal("cal review moved", stored.Title);
            Assert.Equal("g'6c", stored.GoogleAppointmentId);
            Assert.Equal("Decline", stored.AssignedTo.Single(a => a.AssignedTo.Id == first.Id).AcceptanceType.AcceptanceName);
            Assert.Null(stored.AssignedTo.Single(a => a.AssignedTo.Id == second.Id).AcceptanceType);
        }

        [Fact]
        public void MonthViewKeepsOneDayOfTwoMonthsApartAndCountsEveryItemOfADay()
        {
            UserDetailDTO admin = Admin(), user = NewUser("cal-month");
            // 2090 keeps these dates apart from every other test's data. The appointments fall at
            // 09:00, 10:00 and 10:00 on 10 February, plus one on 10 March. The tasks fall at
            // 09:00, 11:00 and 11:00, plus t0 on 5 February.
            DateTime day = new DateTime(2090, 2, 10, 9, 0, 0);
            SaveAppointment("cal m1", day, admin, user);
            SaveAppointment("cal m2", day.AddHours(1), admin, user);
            SaveAppointment("cal m3", day.AddHours(1), admin, user);
            SaveAppointment("cal m4", day.AddMonths(1), admin, user);
            SaveTask("cal t1", day, admin, user);
            SaveTask("cal t2", day.AddHours(2), admin, user);
            SaveTask("cal t3", day.AddHours(2), admin, user);
            SaveTask("cal t0", day.AddDays(-5), admin, user);
            TransactionCategory otherIncome = service.GetTransactionCategoryList().Single(c => c.CategoryName == "Other Income");
            // A transaction with no payments dated and due on 5 February, before "today", so it
            // can only show up as an overdue item.
            service.SaveTransaction(new TransactionDetailDTO
            {
                TransactionType = otherIncome.TransactionType, TransactionCategory = otherIncome, IsActive = true, TransactionDate = day.AddDays(-5), DueDate = day.AddDays(-5),
                LineItems = new List<LineItemDTO> { new LineItemDTO { Item = service.GetItemList()[0], Description = "cal", Quantity = 1, Rate = 10, TotalAmount = 10 } },
                PaymentDetails = new List<PaymentDetailDTO>()
            }, user, 0);

            // Today is sent as a UTC instant; at +5:30 its 20:00 on 9 February is the local 10 February.
            IList<MonthViewSummary> summary = service.GetMonthViewSummary(new DateTime(2090, 2, 1), new DateTime(2090, 4, 1), new DateTime(2090, 2, 9, 20, 0, 0), TimeSpan.FromMinutes(330).Ticks, user);

            // Same-day items collapse into one row with a count: three appointments and three
            // tasks on 10 February. m4 is its own row on 10 March, inside the 1 February to 1
            // April range. t0 and the 5 February transaction get no row on their own date. Each
            // appears instead as a one-count overdue row on local today: 9 February 20:00 plus 330
            // minutes is 10 February 01:30.
            Assert.Equal(new[] { "10-02-2090 Appointment 3", "10-02-2090 inOverDue 1", "10-02-2090 Task 3", "10-02-2090 TaskOverdue 1", "10-03-2090 Appointment 1" },
                summary.Select(s => s.DueDateTimeValue.ToString("dd-MM-yyyy") + " " + s.EntityType + " " + s.Count).OrderBy(s => s));
        }

        [Fact]
        public void CalendarDataGivesUsersWithoutTasksNoOtherUsersTasks()
        {
            // stranger is assigned nothing, so their calendar for the day must come back empty.
            UserDetailDTO admin = Admin(), user = NewUser("cal-calendar"), stranger = NewUser("cal-stranger");
            DateTime day = new DateTime(2091, 5, 10, 9, 0, 0);
            SaveAppointment("cal meeting", day, admin, user);
            SaveTask("cal admin task", day, admin, admin);
            Func<UserDetailDTO, IEnumerable<string>> titles = u => service.GetCalendarData(
                new CalendarDataFilter { DateRangeStart = day.Date, DateRangeEnd = day.Date.AddDays(1) }, u).Select(e => e.ElementType + " " + e.Title).OrderBy(t => t);

            // user sees the appointment assigned to them but not the task admin assigned to admin
            // on the same day.
            Assert.Equal(new[] { "Appointment cal meeting" }, titles(user));
            Assert.Empty(titles(stranger));
            // admin sees the appointment they created and their own task, both on 10 May 2091.
            Assert.Equal(new[] { "Appointment cal meeting", "Task cal admin task" }, titles(admin));
        }

        [Fact]
        public void ReminderDataListsOnlyTheUsersOwnUndismissedItems()
        {
            UserDetailDTO admin = Admin(), first = NewUser("cal-remind1"), second = NewUser("cal-remind2");
            DateTime day = new DateTime(2092, 3, 4, 9, 0, 0);
            long standup = SaveAppointment("cal standup", day, admin, first, second);
            SaveTask("cal report", day, admin, first);

            // Only first dismisses the standup, so dismissal is kept per user: second still gets
            // it.
            service.DismissAppointmentReminder(new List<long> { standup }, first);

            Func<UserDetailDTO, IEnumerable<string>> titles = u => service.GetReminderData(
                new CalendarDataFilter { DateRangeStart = day.Date, DateRangeEnd = day.Date.AddDays(1) }, u).Select(e => e.Title);
            // first keeps the task reminder. second never sees first's task, only the standup they
            // did not dismiss.
            Assert.Equal(new[] { "cal report" }, titles(first));
            Assert.Equal(new[] { "cal standup" }, titles(second));
        }

        [Fact]
        public void DuesSourceAndDuesAreSavedCompletedAndDeleted()
        {
            DuesSourceType sage = service.GetDuesSourceList().Single(s => s.DuesSourceName == "SAGE");
            // The company code holds a single quote. The listing must show it unchanged and show
            // SAGE as the selected source.
            service.SaveDuesSourceFields(sage.DuesSourceTypeId, "CO'6");
            // Quick Books was never given a code, so the concatenation ends in a bare space.
            Assert.Equal(new[] { "Quick Books False ", "SAGE True CO'6" },
                service.GetDuesSourceList().Select(s => s.DuesSourceName + " " + s.Selected + " " + s.CompanyCode).OrderBy(s => s));

            TransactionType income = service.GetTransactionTypeList().First(t => t.TypeName == Constants.income);
            // Both dues are new (Id -1) and go in one call. Each is read back by reference number
            // because the list also holds rows from earlier saves.
            service.SaveDuesList(new[] { "cal-due1", "cal-due2" }.Select(r => new DuesDTO
            {
                Id = -1, ReferenceNo = r, CustomerName = "Customer " + r, DueAmount = 10, DueDateTime = DateTime.UtcNow, TransactionType = income, DuesSourceType = sage
            }).ToList());
            DuesDTO due = service.GetDuesList().Single(d => d.ReferenceNo == "cal-due1");
            Assert.Equal("Customer cal-due2", service.GetDuesList().Single(d => d.ReferenceNo == "cal-due2").CustomerName);
            due.DueAmount = 15;
            service.SaveDuesDetail(due);
            // The amount update and the completed flag are separate calls, and the read-back shows
            // that both stuck.
            service.SaveCompletedStatus(due.Id, true);

            DuesDTO stored = service.GetDuesDetail(due.Id);
            Assert.Equal(15, stored.DueAmount);
            Assert.True(stored.Completed);
            Assert.Equal("SAGE", stored.DuesSourceType.DuesSourceName);

            // DeleteDues takes no argument. Afterwards the detail lookup returns null and no "cal"
            // dues remain in the list.
            service.DeleteDues();
            Assert.Null(service.GetDuesDetail(due.Id));
            Assert.DoesNotContain(service.GetDuesList(), d => d.ReferenceNo.StartsWith("cal"));
        }

        [Fact]
        public void DeploymentRecordTakesTheLicenceButKeepsItsSchemaVersion()
        {
            long id = service.GetDeploymentInfo().Id;

            // No Id is sent and the schema version sent is "0.1".
            service.SaveDeploymentInfo(new DeploymentInfo { LicenseData = "licence-cal", AdditionalInfo = "info-cal", SchemaVersion = "0.1" });

            DeploymentInfo stored = service.GetDeploymentInfo();
            // The record keeps its Id and reads back schema version "1.3", not the "0.1" sent,
            // while the licence and extra info are replaced.
            Assert.Equal(new object[] { id, "1.3", "licence-cal", "info-cal" }, new object[] { stored.Id, stored.SchemaVersion, stored.LicenseData, stored.AdditionalInfo });
        }

        /// <summary>
        /// Weight, colour and alignment are fixed; the print test checks only family and size.
        /// </summary>
        private static FontDetails Font(string family, double size)
        {
            return new FontDetails { FontFamily = family, FontSize = size, FontWeight = "Normal", FontColor = "#000000", HorizontalAlignment = "Left" };
        }

        [Fact]
        public void PrintFormatIsSavedWithItsFontsAndUpdatedInPlace()
        {
            // Starts from the stored format when there is one, so a re-run updates the same record
            // instead of needing a new one.
            PrintFormat format = service.GetPrintFormat() ?? new PrintFormat();
            format.HeaderPrintOption = 2;
            format.LogoFile = "logo-cal.png";
            format.CompanyHeaderFont = Font("Arial", 16);
            format.AddressFont = Font("Arial", 10);
            format.TermsAndConditionsFont = Font("Courier", 8);
            format.DefaultFont = Font("Times", 11);
            // The returned object carries the stored Id. The second save reuses it, and the Id
            // comparison shows it updated the row in place.
            PrintFormat saved = service.SavePrintFormat(format);

            saved.DefaultFont.FontSize = 12;
            service.SavePrintFormat(saved);

            PrintFormat stored = service.GetPrintFormat();
            Assert.Equal(saved.Id, stored.Id);
            Assert.Equal("logo-cal.png", stored.LogoFile);
            // Each of the four font slots must come back with its own family and size, including
            // the changed default size 12.
            Assert.Equal(new[] { "Arial 16", "Arial 10", "Courier 8", "Times 12" },
                new[] { stored.CompanyHeaderFont, stored.AddressFont, stored.TermsAndConditionsFont, stored.DefaultFont }.Select(f => f.FontFamily + " " + f.FontSize));
        }

        [Fact]
        public void BarCodePageSettingsAreSavedAndUpdatedInPlace()
        {
            // Starts from the stored settings when present, like the print format test.
            BarCodePageSettings settings = service.GetBarCodePageSettings() ?? new BarCodePageSettings();
            settings.PaperType = "Letter";
            settings.PaperWidth = 8.5;
            settings.PaperHeight = 11;
            settings.ColumnsCount = 5;
            settings.RowsCount = 20;
            BarCodePageSettings saved = service.SaveBarCodePageSettings(settings);

            saved.RowsCount = 10;
            service.SaveBarCodePageSettings(saved);

            BarCodePageSettings stored = service.GetBarCodePageSettings();
            // 11.0 is written rather than 11 because the values are compared as boxed objects, and
            // a boxed int never equals a boxed double.
            Assert.Equal(new object[] { saved.Id, "Letter", 8.5, 11.0, 5, 10 },
                new object[] { stored.Id, stored.PaperType, stored.PaperWidth, stored.PaperHeight, stored.ColumnsCount, stored.RowsCount });
        }

        /// <summary>
        /// What the report tests save once: two sales under two internal tax codes and a purchase,
        /// with an agent, an item named with '&amp;' and a bank account with one credit, all in 2093.
        /// </summary>
        private class ReportData
        {
            /// <summary>
            /// The saved DTOs, whose Ids the report tests look for in report rows.
            /// </summary>
            public TransactionDetailDTO Sale, OtherSale, Purchase;
            /// <summary>
            /// The two tax codes read back from the service, used as internal tax codes and as the
            /// tax filter.
            /// </summary>
            public TaxCode Gst, Cess;
        }

        /// <summary>
        /// Static, so it outlives each test's class instance. Tests in the "Database" collection do
        /// not run in parallel, so the null check is not raced.
        /// </summary>
        private static ReportData reportData;

        private ReportData SaveReportData()
        {
            // Returns the saved data after the first call, so the shared database gets one copy
            // and the report totals below stay fixed.
            if (reportData != null) return reportData;
            UserDetailDTO admin = Admin();
            // Tax codes are listed per country, so the saved codes are read back under India's Id.
            long india = service.GetCountryList().First(c => c.CountryName == "India").CountryId;
            // Rates 10 and 5; the sales test tells them apart by their CodeName.
            service.SaveTaxCodeList(new List<TaxCode>
            {
                new TaxCode { CodeName = "cal GST", TaxRate = 10, IsActive = true }, new TaxCode { CodeName = "cal CESS", TaxRate = 5, IsActive = true }
            });
            ReportData data = new ReportData();
            data.Gst = service.GetTaxCodeList(india).Single(c => c.CodeName == "cal GST");
            data.Cess = service.GetTaxCodeList(india).Single(c => c.CodeName == "cal CESS");
            TransactionType income = service.GetTransactionTypeList().First(t => t.TypeName == Constants.income);
            // The "cal Sales" category defaults to the GST internal tax code; each transaction
            // still sets its own internal tax code.
            service.SaveTransactionCategoryList(new List<TransactionCategory>
            {
                new TransactionCategory { CategoryName = "cal Sales", TransactionType = income, IsActive = true, IsBalanceSheetRelevant = true, InternalTaxCode = data.Gst }
            });
            TransactionSettings settings = service.GetTransactionSettings();
            settings.IncludeAgentInfoIncome = true;
            service.SaveTransactionSettings(settings);

            // The ampersand in the name lets the inventory and internal tax reports show whether
            // it is escaped once in their XML.
            service.SaveItem(new ItemDTO
            {
                Id = -1, Name = "Nuts & Bolts", Rate = 10, IsActive = true, TrackInventory = true, CurrentStock = 50, StockUpdated = true,
                ItemType = service.GetItemTypeList().First(t => t.TypeName == Constants.product), TaxCode = data.Gst, UnitOfMeasure = service.GetUnitOfMeasureList()[0]
            });
            service.SaveContactWithAddress(new ContactDetailDTO { Id = -1, FirstName = "cal", LastName = "Agent", PhonePrimary = "555-6", ContactType = service.GetContactTypeList()[0] }, admin);
            // Found by first name "cal", so no other contact in the database may have that first
            // name.
            ContactRefDTO agent = new ContactRefDTO { Id = service.GetContactList(new ContactsFilter(), 0).Single(c => c.FirstName == "cal").Id };

            TransactionCategory sales = service.GetTransactionCategoryList().Single(c => c.CategoryName == "cal Sales");
            TransactionCategory purchase = service.GetTransactionCategoryList().First(c => c.CategoryName == "Purchase");
            // Two sales differ only in internal tax code, GST and then CESS; the purchase uses
            // GST. The returned DTOs carry the Ids the report rows are matched against.
            data.Sale = service.SaveTransaction(Transaction(sales, data.Gst, agent), admin, 0);
            data.OtherSale = service.SaveTransaction(Transaction(sales, data.Cess, agent), admin, 0);
            data.Purchase = service.SaveTransaction(Transaction(purchase, data.Gst, agent), admin, 0);

            service.SaveBankAccountList(new List<BankAccountDTO> { new BankAccountDTO { Id = -1, BankName = "cal Bank", AccountNumber = "cal-001", IsActive = true } }, admin);
            // A single credit of 100 dated 20 January 2093, stored as ticks, which the bank
            // balance report must show by its remarks.
            service.SaveBankRecord(service.GetBankAccountsList().Single(a => a.BankName == "cal Bank").Id, new BankRecords
            {
                Amount = 100, Remarks = "cal deposit", TransactionDate = new DateTime(2093, 1, 20).Ticks,
                TransactionType = service.GetBankTransactionTypeList().First(t => t.TypeName == Constants.credit)
            }, admin);
            return reportData = data;
        }

        /// <summary>
        /// Every transaction has one line of 3 × 10 with a total of 33, one payment of 5 and a
        /// commission of 2. It is dated 15 January 2093 and due 15 February 2093, with the same
        /// contact as customer and agent.
        /// </summary>
        private TransactionDetailDTO Transaction(TransactionCategory category, TaxCode internalTax, ContactRefDTO contact)
        {
            // Needs the "Nuts & Bolts" item that SaveReportData saves, so that must run first.
            ItemDTO item = service.GetItemList().Single(i => i.Name == "Nuts & Bolts");
            return new TransactionDetailDTO
            {
                TransactionType = category.TransactionType, TransactionCategory = category, IsActive = true,
                TransactionDate = new DateTime(2093, 1, 15), DueDate = new DateTime(2093, 2, 15), Contact = contact, Agent = contact, CommissionAmount = 2,
                InternalTaxCode = internalTax, InternalTaxRate = internalTax.TaxRate,
                LineItems = new List<LineItemDTO> { new LineItemDTO { Item = item, Description = "line", Quantity = 3, Rate = 10, TotalAmount = 33 } },
                PaymentDetails = new List<PaymentDetailDTO> { new PaymentDetailDTO { Amount = 5, PaymentDate = new DateTime(2093, 1, 15), PaymentMethod = service.GetPaymentMethodList()[0] } }
            };
        }

        /// <summary>
        /// Covers all of 2093, from 1 January 2093 to 1 January 2094, the year every report test
        /// record lives in.
        /// </summary>
        private static ReportFilter Year2093()
        {
            return new ReportFilter { DateRangeStart = new DateTime(2093, 1, 1), DateRangeEnd = new DateTime(2094, 1, 1) };
        }

        [Fact]
        public void EveryReportIsListedWithItsSchemaAndShowsTheSavedData()
        {
            ReportData data = SaveReportData();
            ReportServiceImpl reports = new ReportServiceImpl();
            long adminId = Admin().Id;
            // Maps each report to one attribute value that must appear on some Row. The indexer
            // throws if a report id has no entry here.
            var expected = new Dictionary<PredefinedReport, string>
            {
                { PredefinedReport.IncomeExpenseReport, data.Sale.Id.ToString() },
                { PredefinedReport.IncomeByCategoryReport, data.Sale.Id.ToString() },
                { PredefinedReport.ExpenseByCategoryReport, data.Purchase.Id.ToString() },
                { PredefinedReport.TransactionByContactReport, "cal Agent" },
                { PredefinedReport.PaymentDueReport, data.OtherSale.Id.ToString() },
                { PredefinedReport.TaxDetailReport, "cal GST" },
                { PredefinedReport.AgentCommissionReport, "cal Agent" },
                { PredefinedReport.ItemInventoryReport, "Nuts & Bolts" },
                { PredefinedReport.BankBalanceReport, "cal deposit" },
                { PredefinedReport.InternalTaxPurchaseReport, data.Purchase.Id.ToString() },
                { PredefinedReport.InternalTaxSalesReport, data.OtherSale.Id.ToString() }
            };

            IList<Report> list = reports.GetReportList();

            // Comparing the sorted sequences requires every PredefinedReport value to be listed
            // exactly once.
            Assert.Equal(Enum.GetValues(typeof(PredefinedReport)).Cast<PredefinedReport>().OrderBy(r => r), list.Select(r => r.ReportId).OrderBy(r => r));
            foreach (Report report in list)
            {
                Assert.NotEmpty(XDocument.Parse(reports.GetReportSchema(report.ReportId)).Descendants("Column"));
                XDocument rows = XDocument.Parse(reports.GetReportData(report.ReportId, 0, 0, Year2093(), adminId));
                // The report name is the failure message, so a failing report can be told apart
                // inside the loop.
                Assert.True(rows.Descendants("Row").Attributes().Any(a => a.Value == expected[report.ReportId]), report.Name);
            }
            // A new normal user reading the income and expense report for the same year must not
            // see the sale admin created.
            string clerkView = reports.GetReportData(PredefinedReport.IncomeExpenseReport, 0, 0, Year2093(), NewUser("cal-clerk").Id);
            Assert.DoesNotContain(data.Sale.Id.ToString(), clerkView);
        }

        [Fact]
        public void DueAndIncomeExpenseReportsOverOnlyNonBalanceSheetTransactionsHaveNoRows()
        {
            // Called even though its result goes unused except for the GST code, because
            // Transaction needs the item it saves.
            ReportData data = SaveReportData();
            // The contact is null, and the only record in 2095 is this Other Income transaction.
            TransactionDetailDTO other = Transaction(service.GetTransactionCategoryList().Single(c => c.CategoryName == "Other Income"), data.Gst, null);
            other.TransactionDate = new DateTime(2095, 1, 15);
            other.DueDate = new DateTime(2095, 2, 15);
            service.SaveTransaction(other, Admin(), 0);
            ReportFilter filter = new ReportFilter { DateRangeStart = new DateTime(2095, 1, 1), DateRangeEnd = new DateTime(2096, 1, 1) };

            foreach (PredefinedReport report in new[] { PredefinedReport.PaymentDueReport, PredefinedReport.IncomeExpenseReport })
            {
                // Empty rows for 2095 show that both reports leave out the Other Income
                // transaction.
                Assert.Empty(XDocument.Parse(new ReportServiceImpl().GetReportData(report, 0, 0, filter, Admin().Id)).Descendants("Row"));
            }
        }

        [Fact]
        public void InternalTaxSalesGroupsAllCarrySalesAmountAndItemNamesAreEncodedOnce()
        {
            ReportData data = SaveReportData();
            ReportFilter filter = Year2093();
            // Filters on both internal tax codes so each sale falls in its own group.
            filter.TaxFilter = new List<long> { data.Gst.TaxCodeId, data.Cess.TaxCodeId };

            XElement total = XDocument.Parse(new ReportServiceImpl().GetReportData(PredefinedReport.InternalTaxSalesReport, 0, 0, filter, Admin().Id))
                .Descendants("Row").Single(r => (string)r.Attribute("TaxCode") == "Total");

            // The two sales count 33 + 33 = 66.00. The purchase, also under GST, is not a sale and
            // adds nothing.
            Assert.Equal("66.00", (string)total.Attribute("SalesAmount"));
            // The child Row elements of Total are one group per tax code, each carrying its own
            // sales amount of 33.00.
            Assert.Equal(new[] { "cal CESS 33.00", "cal GST 33.00" },
                total.Elements("Row").Select(g => (string)g.Attribute("TaxCode") + " " + (string)g.Attribute("SalesAmount")).OrderBy(s => s));
            // XDocument.Parse unescapes once. If the name had been escaped twice, the attribute
            // would read "Nuts &amp; Bolts" and fail here.
            Assert.All(total.Descendants("Row").Where(r => r.Attribute("Commodity") != null), r => Assert.Equal("Nuts & Bolts", (string)r.Attribute("Commodity")));
        }
    }
}
