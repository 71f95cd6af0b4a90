using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;

namespace CalendarService
{
    /// <summary>
    /// Console host: opens the company database named in the config file, then serves the
    /// contacts and report contracts until the process is stopped.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            var settings = ConfigurationManager.AppSettings;
            List<ServiceHost> hosts = Start(settings["DatabaseType"], settings["DatabaseFile"], settings["BaseAddress"]);
            foreach (ServiceHost host in hosts)
            {
                Console.WriteLine("Listening on " + host.BaseAddresses[0]);
            }
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            foreach (ServiceHost host in hosts)
            {
                host.Close();
            }
        }

        /// <summary>
        /// Opens (or creates) the database, then one host per contract under baseAddress.
        /// </summary>
        public static List<ServiceHost> Start(string databaseType, string databaseFile, string baseAddress)
        {
            PersistenceManager.SetDatabaseFile(databaseFile, databaseType);
            PersistenceManager.CreateDBIfNotExist();
            Uri root = new Uri(baseAddress.EndsWith("/") ? baseAddress : baseAddress + "/");
            return new List<ServiceHost>
            {
                Open(typeof(ContactsServiceImpl), typeof(IContactsService), new Uri(root, "ContactsService")),
                Open(typeof(ReportServiceImpl), typeof(IReportService), new Uri(root, "ReportService"))
            };
        }

        public static BasicHttpBinding CreateBinding()
        {
            var binding = new BasicHttpBinding();
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.MaxBufferSize = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxDepth = 256;
            binding.SendTimeout = TimeSpan.FromMinutes(5);
            binding.ReceiveTimeout = TimeSpan.FromMinutes(5);
            return binding;
        }

        private static ServiceHost Open(Type service, Type contract, Uri address)
        {
            var host = new ServiceHost(service, address);
            // No help page: under Mono its listener leaves a TransactionScope open on the opening
            // thread, which breaks the database sessions that thread opens later.
            host.Description.Behaviors.Find<ServiceDebugBehavior>().HttpHelpPageEnabled = false;
            host.AddServiceEndpoint(contract, CreateBinding(), "");
            host.Open();
            return host;
        }
    }
}
