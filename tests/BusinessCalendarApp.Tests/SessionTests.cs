/*
 * Follows the login window's path through CurrentSession against the hosted service. The fixture
 * is injected so that one test can stop the host and start it again.
 */
using System.ServiceModel;
using Xunit;

namespace BusinessCalendarApp.Tests
{
    /// <summary>
    /// The login window's path: CurrentSession.Login with the MD5 hash of the typed password.
    /// </summary>
    [Collection("Service")]
    public class SessionTests
    {
        /// <summary>
        /// This is the collection's shared fixture, so stopping it affects every test class in the
        /// "Service" collection until Start runs again.
        /// </summary>
        private readonly ServiceFixture service;

        public SessionTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void TheSeededAdminLogsInWithTheClientsHash()
        {
            Assert.Equal("admin", CurrentSession.Login("admin", CryptoHelper.ComputeMd5Hash("admin")).UserName);
            Assert.Equal("admin", CurrentSession.GetCurrentUser().UserName);
        }

        [Fact]
        public void AWrongPasswordGivesNoUser()
        {
            CurrentSession.Login("admin", CryptoHelper.ComputeMd5Hash("admin"));
            // A wrong password returns null and also clears the current user, as the next line
            // checks.
            Assert.Null(CurrentSession.Login("admin", CryptoHelper.ComputeMd5Hash("wrong")));
            Assert.Null(CurrentSession.GetCurrentUser());
        }

        [Fact]
        public void NoServiceAtTheConfiguredAddressThrowsAndKeepsTheUser()
        {
            CurrentSession.Login("admin", CryptoHelper.ComputeMd5Hash("admin"));
            // Stop closes every host, so the client finds no endpoint at the configured address.
            // The finally block restarts the service for the tests that follow.
            service.Stop();
            try
            {
                Assert.Throws<EndpointNotFoundException>(() => CurrentSession.Login("admin", CryptoHelper.ComputeMd5Hash("admin")));
                // Unlike a wrong password, a failed call leaves the earlier user logged in.
                Assert.Equal("admin", CurrentSession.GetCurrentUser().UserName);
            }
            finally
            {
                service.Start();
            }
        }
    }
}
