/*
 * Tests the company profile and mailbox, mail domains, contact types and contacts, task types and
 * tasks, users and login, and notes templates through ContactsServiceImpl on the shared database.
 * The helpers save users, tasks and contacts as the client does, with Id -1 for new rows, then
 * read each back by name or title to get its stored Id. Count bypasses the service and runs a
 * scalar SQL query through PersistenceManager, to check rows that the service calls do not return.
 * Names and titles must be unique across the database, since the lookups use Single.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using CalendarService.DTO;
using CalendarService.Filter;
using CalendarService.ServiceFaults;
using Xunit;

namespace CalendarService.Tests
{
    /// <summary>
    /// The service's company profile and mail, contact types and contacts, task
    /// set-up and tasks, users and login, notes templates, called as the client calls them.
    /// </summary>
    [Collection("Database")]
    public class PeopleAndTasksJobTests
    {
        /// <summary>
        /// A fresh service object per test, reaching the same database file as every other test in
        /// the collection.
        /// </summary>
        private readonly ContactsServiceImpl service = new ContactsServiceImpl();

        /// <summary>
        /// Each call is a new login with the seeded admin password.
        /// </summary>
        private UserDetailDTO Admin()
        {
            return service.Login("admin", DatabaseFixture.AdminPassword);
        }

        /// <summary>
        /// Saves a new user as the client does (Id -1, an empty address) and logs them in.
        /// </summary>
        private UserDetailDTO NewUser(string userName, long level)
        {
            // The role is the first with the requested level, so First throws if no role has that
            // level. The address takes the first country in the list.
            service.SaveUser(new UserDetailDTO
            {
                Id = -1, UserName = userName, Password = "pw", FirstName = userName, LastName = "Tester",
                UserRole = service.GetUserRoleList().First(r => r.Level == level),
                Address = new AddressDTO { AddressId = -1, Line1 = userName + " street", Country = service.GetCountryList()[0] }
            });
            return service.Login(userName, "pw");
        }

        /// <summary>
        /// New tasks get the status whose Level is TaskNewLevel and, unless a type is passed, the
        /// first task type. The Id comes from the admin's task list by title.
        /// </summary>
        private long NewTask(string title, UserDetailDTO creator, UserDetailDTO assignee, TaskType type = null)
        {
            service.SaveTask(new TaskDetailDTO
            {
                Id = -1, Title = title, IsActive = true, DueDateTime = DateTime.UtcNow,
                Status = service.GetTaskStatusList().First(s => s.Level == Constants.TaskNewLevel),
                Priority = service.GetTaskPriorityList()[0], TaskType = type ?? service.GetTaskTypeList()[0],
                AssignedTo = new UserRefDTO { Id = assignee.Id }
            }, creator);
            return service.GetTaskList(Admin(), new TaskFilter(), 0).Single(t => t.Title == title).Id;
        }

        /// <summary>
        /// Re-reads the full detail after saving so the caller gets the stored contact and address
        /// Ids. The update in the soft-delete test depends on these Ids.
        /// </summary>
        private ContactDetailDTO NewContact(string firstName, ContactType type)
        {
            service.SaveContactWithAddress(new ContactDetailDTO
            {
                Id = -1, FirstName = firstName, LastName = "Jobs", ContactType = type, Email = firstName + "@example.org",
                Address = new AddressDTO { AddressId = -1, Line1 = firstName + " road", City = "Pune", Country = service.GetCountryList()[0] }
            }, Admin());
            long id = service.GetContactList(new ContactsFilter(), 0).Single(c => c.FirstName == firstName).Id;
            return service.GetContactDetail(id);
        }

        /// <summary>
        /// Takes the first value of the first result and converts it to long, which suits count(*)
        /// queries.
        /// </summary>
        private static long Count(string sql)
        {
            return Convert.ToInt64(PersistenceManager.getInstance().ExecuteQuery<object>(sql, null, null)[0]);
        }

        [Fact]
        public void CompanyProfileIsStoredOnceAndUpdatedInPlace()
        {
            UserDetailDTO admin = Admin();
            Country country = service.GetCountryList().First(c => c.CountryName == "India");
            // Uses the stored profile when one exists, so running the test again updates the same
            // record.
            CompanyInfoDTO company = service.GetCompanyDetail() ?? new CompanyInfoDTO { Id = -1 };
            company.Name = "Jobs Ltd";
            company.City = "Pune";
            company.Country = country;
            company.WorkingHrsStart = TimeSpan.FromHours(9);
            service.SaveCompanyDetail(company, admin);

            CompanyInfoDTO stored = service.GetCompanyDetail();
            // The second save of the read-back profile changes only the name, which now holds an
            // ampersand. The other values must survive and the modifier must be admin.
            stored.Name = "Jobs & Sons Ltd";
            service.SaveCompanyDetail(stored, admin);

            CompanyInfoDTO updated = service.GetCompanyDetail();
            Assert.Equal(new object[] { "Jobs & Sons Ltd", "Pune", country.CountryId, TimeSpan.FromHours(9), admin.Id },
                new object[] { updated.Name, updated.City, updated.Country.CountryId, updated.WorkingHrsStart, updated.LastModifiedBy.Id });
        }

        [Fact]
        public void CompanyMailboxStaysOneRowAndDomainsAreAddedAndUpdated()
        {
            CompanyEmailDTO mail = service.GetCompanyEmailDetail();
            mail.EmailId = "office@example.org";
            mail.EmailPassword = "first";
            service.SaveCompanyEmailDetail(mail);
            CompanyEmailDTO stored = service.GetCompanyEmailDetail();
            stored.EmailPassword = "second";
            // This save must replace the first one: a second row would leave the two lookups below
            // reading an empty mailbox.
            service.SaveCompanyEmailDetail(stored);

            // A new domain with no Id; the second save of the read-back domain must update it
            // rather than add another.
            service.SaveDomainDetail(new DomainInfoDTO { EmailDomain = "example.org", SMTPServer = "smtp.example.org", SMTPPort = 25 });
            DomainInfoDTO domain = service.GetDomainTypeList().Single(d => d.EmailDomain == "example.org");
            domain.SMTPPort = 465;
            domain.SSL = true;
            service.SaveDomainDetail(domain);

            // GetCompanyEmailDetail answers an empty mailbox unless exactly one row is stored.
            Assert.Equal("second", service.GetCompanyEmailDetail().EmailPassword);
            Assert.Equal("office@example.org", service.GetCompanyEmailDetail().EmailId);
            DomainInfoDTO updated = service.GetDomainTypeList().Single(d => d.EmailDomain == "example.org");
            Assert.True(updated.SSL && updated.SMTPPort == 465);
            // gmail.com is among the listed domains without any test adding it.
            Assert.Contains(service.GetDomainTypeList(), d => d.EmailDomain == "gmail.com");
        }

        [Fact]
        public void ContactTypesInUseCannotBeDeletedAndInactiveOnesAreNotListed()
        {
            // "Former" is saved inactive so the listing can be checked for leaving it out.
            service.SaveContactTypeList(new List<ContactType>
            {
                new ContactType { TypeName = "Partner", DisplayName_EN = "Partner", IsActive = true },
                new ContactType { TypeName = "Supplier", DisplayName_EN = "Supplier", IsActive = true },
                new ContactType { TypeName = "Former", DisplayName_EN = "Former", IsActive = false }
            });
            ContactType partner = service.GetContactTypeList().Single(t => t.TypeName == "Partner");

            // Using Partner for one contact is what makes it undeletable, while Supplier stays
            // unused.
            NewContact("Paula", partner);

            IList<ContactType> types = service.GetContactTypeList();
            Assert.False(types.Single(t => t.TypeName == "Partner").CanDelete);
            Assert.True(types.Single(t => t.TypeName == "Supplier").CanDelete);
            Assert.DoesNotContain(types, t => t.TypeName == "Former");
        }

        [Fact]
        public void ContactsAreFilteredByTypeAndSoftDeleted()
        {
            IList<ContactType> types = service.GetContactTypeList();
            ContactType customer = types.Single(t => t.TypeName == "Customer");
            ContactType vendor = types.Single(t => t.TypeName == "Vendor");
            ContactDetailDTO anna = NewContact("Anna", customer);
            NewContact("Victor", vendor);
            ContactDetailDTO carl = NewContact("Carl", customer);

            anna.PhonePrimary = "555-0100";
            // Re-saving the read-back contact updates it in place: the phone changes and the
            // address keeps its line and Id.
            service.SaveContactWithAddress(anna, Admin());
            bool deleted = service.DeleteContact(carl, Admin());

            ContactDetailDTO stored = service.GetContactDetail(anna.Id);
            Assert.Equal(new object[] { "555-0100", "Anna road", anna.Address.AddressId }, new object[] { stored.PhonePrimary, stored.Address.Line1, stored.Address.AddressId });
            Assert.True(deleted);
            // A delete of an Id that does not exist returns false instead of throwing.
            Assert.False(service.DeleteContact(new ContactDetailDTO { Id = -5 }, Admin()));
            string[] mine = { "Anna", "Victor", "Carl" };
            // Keeps only this test's names, sorted, so contacts from other tests do not affect the
            // comparison.
            Func<IEnumerable<string>, string[]> ours = names => names.Where(mine.Contains).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "Anna" }, ours(service.GetContactList(new ContactsFilter { IncludeDeleted = false, typeFilter = customer }, 0).Select(c => c.FirstName)));
            // With IncludeDeleted the soft-deleted Carl comes back; without it, only Anna is
            // listed as a customer.
            Assert.Equal(new[] { "Anna", "Carl" }, ours(service.GetContactList(new ContactsFilter { IncludeDeleted = true, typeFilter = customer }, 0).Select(c => c.FirstName)));
            // The reference list takes a null type to mean every type. It still leaves out the
            // deleted Carl. FullName joins first and last name, so " Jobs" is stripped.
            Assert.Equal(new[] { "Anna", "Victor" }, ours(service.GetContactListForReference(null).Select(c => c.FullName.Replace(" Jobs", ""))));
            Assert.Equal(new[] { "Victor" }, ours(service.GetContactListForReference(vendor).Select(c => c.FullName.Replace(" Jobs", ""))));
            // The delete is soft: the detail can still be read, with IsActive false.
            Assert.False(service.GetContactDetail(carl.Id).IsActive);
        }

        [Fact]
        public void TaskTypesAreSavedAndThoseInUseCannotBeDeleted()
        {
            service.SaveTaskTypeList(new List<TaskType>
            {
                new TaskType { TypeName = "Visit", DisplayName_EN = "Visit", IsActive = true },
                new TaskType { TypeName = "Letter", DisplayName_EN = "Letter", IsActive = true }
            });
            UserDetailDTO admin = Admin();

            // Using the Visit type for one task is what marks it undeletable.
            NewTask("Visit the depot", admin, admin, service.GetTaskTypeList().Single(t => t.TypeName == "Visit"));

            IList<TaskType> types = service.GetTaskTypeList();
            Assert.False(types.Single(t => t.TypeName == "Visit").CanDelete);
            Assert.True(types.Single(t => t.TypeName == "Letter").CanDelete);
        }

        [Fact]
        public void NormalUsersSeeTheirOwnTasksAndOnlyTheCreatorDeletesOne()
        {
            UserDetailDTO admin = Admin();
            UserDetailDTO clerk = NewUser("task.clerk", Constants.NormalUserLevel);
            long forClerk = NewTask("Count the stock", admin, clerk);
            long forAdmin = NewTask("Sign the cheques", admin, admin);

            // clerk is the assignee but not the creator, so their delete leaves the task active.
            service.DeleteTask(service.GetTaskDetail(forClerk, clerk), clerk);
            service.DeleteTask(service.GetTaskDetail(forAdmin, admin), admin);

            // clerk's list holds exactly their one task, not the admin's own task.
            Assert.Equal(new[] { "Count the stock" }, service.GetTaskList(clerk, new TaskFilter(), 0).Select(t => t.Title));
            Assert.True(service.GetTaskDetail(forClerk, admin).IsActive);
            Assert.False(service.GetTaskDetail(forAdmin, admin).IsActive);
            // The admin's deleted task stays readable by Id but drops out of a list that excludes
            // deleted tasks.
            Assert.DoesNotContain(service.GetTaskList(admin, new TaskFilter { IncludeDeleted = false }, 0), t => t.Id == forAdmin);
            Assert.Equal(admin.Id, service.GetTaskDetail(forClerk, clerk).CreatedBy.Id);
        }

        [Fact]
        public void TheTaskListFiltersByStatusAndListsATaskSavedWithoutOne()
        {
            UserDetailDTO admin = Admin();
            long open = NewTask("Open the shop", admin, admin);
            DateTime day = new DateTime(2093, 4, 5, 9, 0, 0, DateTimeKind.Utc);
            // Saved with no Status at all, to check how lists and calendar data treat a task
            // without one.
            service.SaveTask(new TaskDetailDTO
            {
                Id = -1, Title = "Not yet sorted", IsActive = true, DueDateTime = day,
                Priority = service.GetTaskPriorityList()[0], TaskType = service.GetTaskTypeList()[0], AssignedTo = new UserRefDTO { Id = admin.Id }
            }, admin);
            TaskStatus newStatus = service.GetTaskStatusList().First(s => s.Level == Constants.TaskNewLevel);

            IList<TaskDTO> withNewStatus = service.GetTaskList(admin, new TaskFilter { StatusFilter = new List<TaskStatus> { newStatus } }, 0);
            Assert.Contains(withNewStatus, t => t.Id == open);
            Assert.DoesNotContain(withNewStatus, t => t.Title == "Not yet sorted");
            // The unfiltered list still holds the task, with a null status.
            Assert.Null(service.GetTaskList(admin, new TaskFilter(), 0).Single(t => t.Title == "Not yet sorted").Status);
            // The calendar reports a task without a status as not completed.
            Assert.False(service.GetCalendarData(new CalendarDataFilter { DateRangeStart = day.Date, DateRangeEnd = day.Date.AddDays(1) }, admin)
                .Single(e => e.Title == "Not yet sorted").Completed);
        }

        [Fact]
        public void OnlyTheAssigneeUpdatesTheStatusAndDismissesTheReminder()
        {
            UserDetailDTO admin = Admin();
            UserDetailDTO clerk = NewUser("status.clerk", Constants.NormalUserLevel);
            long id = NewTask("Post the parcel", admin, clerk);
            TaskStatus done = service.GetTaskStatusList().First(s => s.Level == Constants.TaskCompletedLevel);

            // admin created the task but is not its assignee, so this update is ignored and the
            // comments stay null.
            service.UpdateStatus(id, done, "not mine", admin.Id);
            Assert.Null(service.GetTaskDetail(id, admin).Comments);
            // The comment holds a single quote and must be read back unchanged.
            service.UpdateStatus(id, done, "Sent with the client's invoice", clerk.Id);
            service.DismissTasksReminder(new List<long> { id }, clerk);
            // The Google task Id holds a single quote; the list must return it unchanged.
            service.UpdateGoogleTaskId(id, "g'2");

            TaskDetailDTO stored = service.GetTaskDetail(id, clerk);
            Assert.Equal(new object[] { "Completed", "Sent with the client's invoice" }, new object[] { stored.Status.StatusName, stored.Comments });
            TaskDTO listed = service.GetTaskList(clerk, new TaskFilter(), 0).Single(t => t.Id == id);
            Assert.True(listed.Completed && listed.reminderPopUpDismissed);
            Assert.Equal("g'2", listed.GoogleTaskId);
        }

        [Fact]
        public void UsersAreSavedListedDisabledByAnAdminOnlyAndDeleted()
        {
            UserDetailDTO admin = Admin();
            UserDetailDTO clerk = NewUser("user.clerk", Constants.NormalUserLevel);
            UserDetailDTO temp = NewUser("user.temp", Constants.NormalUserLevel);

            UserDetailDTO detail = service.GetUserDetail(clerk.Id);
            Assert.Equal("user.clerk street", detail.Address.Line1);
            Assert.Equal("Normal User", service.GetUserList(0).Single(u => u.Id == clerk.Id).UserRole);
            // A wrong old password makes ChangePassword throw the service fault type.
            Assert.Throws<FaultException<CalendarServiceFault>>(() => service.ChangePassword(clerk.Id, "not pw", "new"));

            // A normal user cannot disable another user.
            service.DisableUser(temp.Id, clerk);
            clerk.UserRole = admin.UserRole;
            // The admin role is set only on the clerk object passed in. The login below shows temp
            // is still enabled after this call.
            service.DisableUser(temp.Id, clerk);
            Assert.NotNull(service.Login("user.temp", "pw"));
            // Disabling by the real admin works: the clerk's login fails and they drop out of the
            // reference list.
            service.DisableUser(clerk.Id, admin);

            Assert.Null(service.Login("user.clerk", "pw"));
            Assert.False(service.GetUserDetail(clerk.Id).IsActive);
            Assert.DoesNotContain(service.GetUserListForReference(), u => u.Id == clerk.Id);
            Assert.Contains(service.GetUserListForReference(), u => u.Id == temp.Id);

            // Deleting the user removes their detail and the address row saved with them, which
            // only the raw count can see.
            service.DeleteUser(service.GetUserDetail(temp.Id));

            Assert.Null(service.GetUserDetail(temp.Id));
            Assert.Equal(0, Count("SELECT count(*) FROM Address WHERE Line1='user.temp street'"));
        }

        [Fact]
        public void NotesTemplatesAreFoundByEntityTypeInAnyCase()
        {
            service.SaveNotesTemplate(new List<NotesTemplate>
            {
                new NotesTemplate { EntityType = "JobNote", EntityId = 1, TemplateText = "Thank you for your order.", IsActive = true },
                new NotesTemplate { EntityType = "JobNote", EntityId = 2, TemplateText = "Payment within 30 days.", IsActive = true }
            });
            // The entity type is looked up in lower case, though it was saved as "JobNote".
            NotesTemplate first = service.GetNotesTemplate("jobnote").Single(t => t.EntityId == 1);
            first.TemplateText = "Thanks.";

            // Re-saving the read-back template updates it, so the upper-case lookup still finds
            // exactly two templates in EntityId order.
            service.SaveNotesTemplate(new List<NotesTemplate> { first });

            Assert.Equal(new[] { "Thanks.", "Payment within 30 days." }, service.GetNotesTemplate("JOBNOTE").OrderBy(t => t.EntityId).Select(t => t.TemplateText));
        }
    }
}
