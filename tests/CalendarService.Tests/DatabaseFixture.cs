using System;
using System.IO;
using Xunit;

namespace CalendarService.Tests
{
    /// <summary>
    /// One temporary company file, created and seeded once through PersistenceManager. The
    /// manager and its connectors are process-wide singletons, so every test class that uses the
    /// database joins the "Database" collection and shares this file.
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        /// <summary>
        /// The admin password as DataBaseConnector seeds it.
        /// </summary>
        public const string AdminPassword = "!#/)zW??C?J\u000EJ?\u001F?";

        public string DatabaseFile { get; private set; }

        public DatabaseFixture()
        {
            DatabaseFile = Path.Combine(Path.GetTempPath(), "CalendarServiceTests_" + Guid.NewGuid().ToString("N") + ".db");
            Open();
        }

        /// <summary>
        /// Points the service at the file and creates it when missing.
        /// </summary>
        public void Open()
        {
            PersistenceManager.SetDatabaseFile(DatabaseFile, "sqlite");
            PersistenceManager.CreateDBIfNotExist();
        }

        public void Dispose()
        {
            File.Delete(DatabaseFile);
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
