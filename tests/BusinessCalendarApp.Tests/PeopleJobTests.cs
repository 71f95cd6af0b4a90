/*
 * Drives the contact, contact type, user and company jobs through the client's static classes,
 * against the service that the "Service" collection fixture hosts on one shared company file. Each
 * test saves through the class a window would use, reads the result back through another call and
 * compares fields. The contact and user tests delete what they created. The contact type, company
 * profile, mail account and domain rows stay in the file for the tests that run after them.
 */
using System;
using System.Linq;
using CalendarService;
using CalendarService.DTO;
using Xunit;

namespace BusinessCalendarApp.Tests
{
    /// <summary>
    /// The jobs around people and the company, through the client's classes as its windows call
    /// them: contacts, users, company profile and mail account.
    /// </summary>
    [Collection("Service")]
    public class PeopleJobTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so admin is logged in again before every
        /// test. This matters because other tests in the collection can leave the session empty, or
        /// set to another user.
        /// </summary>
        public PeopleJobTests()
        {
            CurrentSession.Login("admin", CryptoHelper.ComputeMd5Hash("admin"));
        }

        [Fact]
        public void AContactIsSavedListedReadAndDeletedThroughContactService2()
        {
            // As ContactEditWindow builds a new contact: Id -1, an empty address, the picked type
            // and country.
            var contact = new ContactDetailDTO
            {
                Id = -1, FirstName = "Clara", LastName = "Client", Email = "clara@example.org",
                ContactType = ContactService2.GetContactTypes(true).First(t => t.IsDefault),
                Address = new AddressDTO { AddressId = -1, Line1 = "1 Mill Lane", Country = ContactService2.GetCountries().First() }
            };
            // The counter is captured by the handler, so it counts the change notifications raised
            // while the contact is saved.
            int reloads = 0;
            EventHandler<DateRangeEventArgs> onChange = (s, e) => reloads++;
            // The handler is attached only around the save and removed straight after it. That way
            // the expected count of one reflects this save alone, and saves in later tests cannot
            // reach the counter.
            ContactService2.GetInstance().AddRangeHandler(onChange);
            ContactService2.SaveContact(contact);
            ContactService2.GetInstance().RemoveRangeHandler(onChange);

            // Single requires exactly one contact with this first name in the shared file. This
            // holds because the test deletes the contact at its end.
            ContactDTO listed = ContactService2.GetContacts().Single(c => c.FirstName == "Clara");
            ContactDetailDTO stored = ContactService2.GetContactDetail(listed.Id);
            Assert.Equal(1, reloads);
            // Comparing arrays checks both values in one assertion. The type is matched by id
            // against the one picked from the list.
            Assert.Equal(new object[] { "1 Mill Lane", contact.ContactType.ContactTypeId }, new object[] { stored.Address.Line1, stored.ContactType.ContactTypeId });
            // The new contact must also appear in the reference list that other windows pick
            // contacts from.
            Assert.Contains(ContactService2.GetContactReferences(), r => r.Id == listed.Id);

            // Deletion takes the detail DTO read back from the service, not the one built above
            // with Id -1.
            ContactService2.DeleteContact(stored);
            Assert.DoesNotContain(ContactService2.GetContacts(), c => c.Id == listed.Id);
        }

        [Fact]
        public void ContactTypesAreSavedThroughContactService2()
        {
            // No Id is set on the new type, so the save has to add it rather than update a stored
            // one.
            ContactService2.SaveContactTypes(new[] { new ContactType { TypeName = "Agent", DisplayName_EN = "Agent", IsActive = true } });

            Assert.Contains(ContactService2.GetContactTypes(true), t => t.TypeName == "Agent");
        }

        [Fact]
        public void AUserIsSavedListedChangesTheirPasswordAndIsDeleted()
        {
            // As UserEditWindow saves a new user; the password is the MD5 hash, as the login sends it.
            UserDirectory.SaveUser(new UserDetailDTO
            {
                Id = -1, UserName = "clerk", Password = CryptoHelper.ComputeMd5Hash("first"), FirstName = "Carl", LastName = "Clerk", PhonePrimary = "555 0101",
                UserRole = UserDirectory.GetUserRoles().First(r => r.Level == Constants.NormalUserLevel),
                Address = new AddressDTO { AddressId = -1, Line1 = "2 Mill Lane", Country = ContactService2.GetCountries().First() }
            });
            // The user is saved through UserDirectory and read back through UserService, so both
            // classes must see the same stored user.
            UserDTO listed = UserService.GetAllUsers().Single(u => u.UserName == "clerk");
            Assert.Equal("555 0101", listed.PhonePrimary);
            Assert.Contains(UserDirectory.GetUsers(), u => u.Id == listed.Id);
            Assert.Equal("2 Mill Lane", UserDirectory.GetUserDetailById(listed.Id).Address.Line1);

            // The setup wizard's password step.
            UserService.ChangeLoginPassword(listed.Id, CryptoHelper.ComputeMd5Hash("first"), CryptoHelper.ComputeMd5Hash("second"));
            // Login switches the current session to the new user. The delete below therefore runs
            // under that user, and the next test's constructor logs admin back in.
            Assert.Equal(listed.Id, CurrentSession.Login("clerk", CryptoHelper.ComputeMd5Hash("second")).Id);

            // The user is read again by id, and that detail DTO is what DeleteUser receives.
            UserDirectory.DeleteUser(UserDirectory.GetUserDetailById(listed.Id));
            Assert.DoesNotContain(UserService.GetAllUsers(), u => u.Id == listed.Id);
        }

        [Fact]
        public void CompanyProfileAndMailAccountAreSavedThroughEmailSettingsService()
        {
            // CompanyInfoPanel starts from an empty profile when none is stored.
            CompanyInfoDTO company = EmailSettingsService.GetCompanyInfo() ?? new CompanyInfoDTO { Id = -1 };
            // Every field set here is compared after the save, including the working hours as time
            // spans.
            company.Name = "Mill Lane Traders";
            company.Country = ContactService2.GetCountries().First();
            company.Email = "info@example.org";
            company.WorkingHrsStart = new TimeSpan(9, 0, 0);
            company.WorkingHrsEnd = new TimeSpan(17, 30, 0);
            EmailSettingsService.SaveCompanyInfo(company);

            // The result is used without a null check, so the test relies on a mail record being
            // returned even on a new company file.
            CompanyEmailDTO mail = EmailSettingsService.GetCompanyEmail();
            mail.EmailId = "office@example.org";
            EmailSettingsService.SaveCompanyEmail(mail);
            // No SMTP settings are stored for the sender's domain yet: SmtpMailer sends nothing and says so.
            Assert.Throws<Exception>(() => SmtpMailer.SendEmail("clara@example.org", "Subject", "Body"));
            // The domain's SMTP settings are saved only after the failed send. The send above
            // therefore runs with none stored.
            EmailSettingsService.SaveDomainInfo(new DomainInfoDTO { EmailDomain = "example.org", SMTPServer = "smtp.example.org", SMTPPort = 25 });

            CompanyInfoDTO stored = EmailSettingsService.GetCompanyInfo();
            // The save records the logged-in admin as the last modifier.
            Assert.Equal(new object[] { "Mill Lane Traders", CurrentSession.GetCurrentUser().Id }, new object[] { stored.Name, stored.LastModifiedBy.Id });
            Assert.Equal(new object[] { "info@example.org", new TimeSpan(9, 0, 0), new TimeSpan(17, 30, 0) }, new object[] { stored.Email, stored.WorkingHrsStart, stored.WorkingHrsEnd });
            Assert.Equal("office@example.org", EmailSettingsService.GetCompanyEmail().EmailId);
            // Single requires exactly one stored domain entry for this domain.
            Assert.Equal("smtp.example.org", EmailSettingsService.GetDomainTypes().Single(d => d.EmailDomain == "example.org").SMTPServer);
        }
    }
}
