/*
 * Runs the MySQL deployment end to end. CalendarDB is dropped, and the whole build output is
 * copied to a temporary folder with the MySQL NHibernate config and rewritten app settings. The
 * service is then started as a separate mono process. The test reads the host's standard output
 * until two "Listening on" lines appear. It then logs in, reads seeded countries and stores a unit
 * of measure, which shows that the host created and seeded the database.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using MySql.Data.MySqlClient;
using Xunit;

namespace CalendarService.Tests
{
    /// <summary>
    /// The MySQL deployment: the host runs as its own process in a folder whose hibernate.cfg.xml is
    /// the shipped MySQL variant, against a CalendarDB dropped first.
    /// </summary>
    public class MySqlDeploymentTests
    {
        [Fact]
        public void HostCreatesSeedsAndServesCalendarDB()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            XNamespace ns = "urn:nhibernate-configuration-2.2";
            // The connection string comes from the shipped MySQL config, read under the NHibernate
            // configuration namespace. Single requires exactly one connection string property.
            string connection = XDocument.Load(Path.Combine(bin, "hibernate.mysql.cfg.xml")).Descendants(ns + "property")
                .Single(p => (string)p.Attribute("name") == "connection.connection_string").Value;
            // The connection goes to INFORMATION_SCHEMA instead, because CalendarDB may not exist
            // yet and opening a connection to it would then fail.
            using (var conn = new MySqlConnection(connection.Replace("CalendarDB", "INFORMATION_SCHEMA")))
            {
                conn.Open();
                new MySqlCommand("DROP DATABASE IF EXISTS CalendarDB", conn).ExecuteNonQuery();
            }

            string dir = Path.Combine(Path.GetTempPath(), "calendar-mysql-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The whole output folder is copied so that the config edits below leave the test's
            // own folder unchanged.
            foreach (string file in Directory.GetFiles(bin))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            // Overwrite is true because the copied folder already holds the default
            // hibernate.cfg.xml.
            File.Copy(Path.Combine(bin, "hibernate.mysql.cfg.xml"), Path.Combine(dir, "hibernate.cfg.xml"), true);
            string address = "http://localhost:" + HostTests.FreePort() + "/CalendarService/";
            string configFile = Path.Combine(dir, "CalendarService.exe.config");
            XDocument config = XDocument.Load(configFile);
            // Only the DatabaseType and BaseAddress keys are rewritten. Every other app setting
            // keeps its shipped value.
            foreach (XElement setting in config.Root.Element("appSettings").Elements("add"))
            {
                string key = (string)setting.Attribute("key");
                if (key == "DatabaseType") setting.SetAttributeValue("value", "mysql");
                if (key == "BaseAddress") setting.SetAttributeValue("value", address);
            }
            config.Save(configFile);

            // Standard output is redirected so the test can watch for the host's listening lines.
            var start = new ProcessStartInfo("mono", "CalendarService.exe")
            {
                WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true
            };
            using (Process host = Process.Start(start))
            {
                try
                {
                    int listening = 0;
                    var watch = Stopwatch.StartNew();
                    // The loop ends after two listening lines or three minutes. ReadLine blocks,
                    // so the time limit is checked only between lines.
                    while (listening < 2 && watch.Elapsed < TimeSpan.FromMinutes(3))
                    {
                        string line = host.StandardOutput.ReadLine();
                        // A null line means the output stream closed, which means the host process
                        // exited.
                        Assert.True(line != null, "the host stopped before it listened");
                        if (line.StartsWith("Listening on")) listening++;
                    }
                    Assert.Equal(2, listening);

                    IContactsService service = new ChannelFactory<IContactsService>(Program.CreateBinding(), address + "ContactsService").CreateChannel();
                    Assert.Equal("admin", service.Login("admin", DatabaseFixture.AdminPassword).UserName);
                    Assert.NotEmpty(service.GetCountryList());

                    // A write is checked as well as the seeded reads, to show the created schema
                    // accepts inserts.
                    service.SaveUnitOfMeasure(new[] { new UnitOfMeasure { Unit = "crate", IsActive = true } });
                    Assert.Contains(service.GetUnitOfMeasureList(), u => u.Unit == "crate");
                }
                finally
                {
                    // The host is killed before the folder is deleted, because the process runs
                    // from the files in that folder.
                    host.Kill();
                    Directory.Delete(dir, true);
                }
            }
        }
    }
}
