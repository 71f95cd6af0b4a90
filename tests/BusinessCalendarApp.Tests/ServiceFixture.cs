using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using Xunit;

namespace BusinessCalendarApp.Tests
{
    /// <summary>
    /// The service, started in this process on a new SQLite company file at the address the
    /// client's endpoint in App.config names. The client's classes are static, so every test
    /// class joins the "Service" collection and runs one at a time.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        private readonly string databaseFile = Path.Combine(Path.GetTempPath(), "BusinessCalendarAppTests_" + Guid.NewGuid().ToString("N") + ".db");
        private readonly string baseAddress;
        private List<ServiceHost> hosts;

        public ServiceFixture()
        {
            var client = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            Uri contacts = client.Endpoints[0].Address;
            baseAddress = new Uri(contacts, ".").ToString();
            Start();
        }

        public void Start()
        {
            hosts = CalendarService.Program.Start("sqlite", databaseFile, baseAddress);
        }

        public void Stop()
        {
            hosts.ForEach(h => h.Close());
        }

        public void Dispose()
        {
            Stop();
            File.Delete(databaseFile);
        }
    }

    [CollectionDefinition("Service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
