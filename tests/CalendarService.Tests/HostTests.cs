/*
 * Starts the service hosts with Program.Start on the shared SQLite file at a free local port. It
 * then calls both contracts through WCF channels that use the host's own binding, so client and
 * host settings match.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Xunit;

namespace CalendarService.Tests
{
    [Collection("Database")]
    public class HostTests
    {
        private readonly DatabaseFixture db;

        public HostTests(DatabaseFixture db)
        {
            this.db = db;
        }

        /// <summary>
        /// Binding to port 0 lets the operating system choose an unused port. The listener is
        /// stopped so the service host can bind to that port.
        /// </summary>
        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void StartServesBothContractsOverSoap()
        {
            // The base address ends in a slash because each contract's name is appended to it.
            string address = "http://localhost:" + FreePort() + "/CalendarService/";
            List<ServiceHost> hosts = Program.Start("sqlite", db.DatabaseFile, address);
            try
            {
                IContactsService contacts = new ChannelFactory<IContactsService>(Program.CreateBinding(), address + "ContactsService").CreateChannel();
                IReportService reports = new ChannelFactory<IReportService>(Program.CreateBinding(), address + "ReportService").CreateChannel();

                // The stored admin password is sent as it is, and a wrong one must return null
                // rather than throw.
                Assert.Equal("admin", contacts.Login("admin", DatabaseFixture.AdminPassword).UserName);
                Assert.Null(contacts.Login("admin", "wrong"));
                Assert.NotEmpty(contacts.GetCountryList());
                Assert.NotEmpty(reports.GetReportList());
            }
            finally
            {
                // The hosts are closed in finally so that the port and hosts are released even
                // when an assertion fails.
                hosts.ForEach(h => h.Close());
            }
        }
    }
}
