/*
 * Runs the SQLite back end, where the database is a single file named by the Data Source of a
 * static connection string. SetDatabaseFile rewrites that string and rebuilds the singleton's
 * session factory, so every later configuration uses the new file. Checking or creating the
 * database also upgrades an existing file's schema through SchemaUpgrader. A missing file gets a
 * fresh schema and seed data instead.
 */
using System;
using NHibernate;
using System.IO;
using NHibernate.Tool.hbm2ddl;
using log4net;
using Configuration = NHibernate.Cfg.Configuration;

namespace CalendarService.DataAccessLayer
{
    class SQLiteConnector : DataBaseConnector, IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger("SQLiteConnector");
        private ISessionFactory sessionFactory;

        // Application Folder
        public static string AllUserAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Belvotra Solutions\\Belvotra Business Organizer\\Data";
        public static string DataBackupFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Belvotra Solutions\\Belvotra Business Organizer\\Backup";

        // Database File Paths
        public static string companyFileName = Path.Combine(AllUserAppDataFolder, "CompanyFile.db");

        // Connection String
        private static string connectionString = "Data Source=" + companyFileName + ";Pooling=true;UseUTF8Encoding=True;";

        /// <summary>
        /// Built at type initialization from the default company file path, before any
        /// SetDatabaseFile call.
        /// </summary>
        private static SQLiteConnector instance = new SQLiteConnector();

        private SQLiteConnector()
        {
            Configuration nhibernateConfig = getNHibernateConfig();

            sessionFactory = nhibernateConfig.BuildSessionFactory();
        }

        internal static SQLiteConnector getInstance()
        {
            return instance;
        }

        ~SQLiteConnector()
        {
            Dispose();
            sessionFactory = null;
        }

        public void Dispose()
        {
            if (sessionFactory != null)
            {
                sessionFactory.Close();
                sessionFactory.Dispose();
                GC.SuppressFinalize(sessionFactory);
                sessionFactory = null;
            }
        }

        internal override void SetDatabaseFile(string dbFile)
        {
            // The old factory is closed and disposed first; the new connection string keeps
            // pooling but drops UseUTF8Encoding. For example, after passing a backup file path,
            // DBExist and OpenSession work against that file.
            if (getInstance().sessionFactory != null)
            {
                getInstance().Dispose();
            }

            connectionString = "Data Source=" + dbFile + ";Pooling=true;";
            Configuration nhibernateConfig = getNHibernateConfig();
            getInstance().sessionFactory = nhibernateConfig.BuildSessionFactory();
        }

        internal override bool DBExist()
        {
            Configuration nhibernateConfig = getNHibernateConfig();
            
            // DbConnectionStringBuilder is used only to pull out the Data Source value; it accepts
            // any key.
            System.Data.Common.DbConnectionStringBuilder builder = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = connectionString };
            // Throws if the connection string has no Data Source key; the strings this class
            // builds always include one.
            string databasePath = (string)builder["Data Source"];
            // DBExist is not a pure check: when the file exists it also runs the schema upgrade,
            // and the upgrade's result does not change the returned value.
            Boolean dbExists = File.Exists(databasePath);

            if (dbExists)
            {
                log.Debug("Database file exist. Checking the schema.");

                // validate if the DB is up-to-date otherwise upgrade (expecting DB file is in expected location)
                SchemaUpgrader.validateAndUpgrade();
            }
            return dbExists;
        }

        internal override void CreateDBIfNotExist()
        {
            Configuration nhibernateConfig = getNHibernateConfig();
            
            System.Data.Common.DbConnectionStringBuilder builder = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = connectionString };
            string databasePath = (string)builder["Data Source"];
            // Existence is judged only by a file being present at that path, so an empty or
            // damaged file takes the upgrade branch, not creation.
            if(!File.Exists(databasePath))
            {
                log.Debug("Application Database does not exit. Creating a new database instance...");
                Console.Write("\n\nApplication Database does not exit. Creating a new database instance...\n");
                // Creates the tables from the mappings and then seeds them; no upgrade runs in
                // this branch.
                CreateSQLiteDB(true);
                log.Debug("Database created successfully.");
                Console.Write("Database created successfully.\n\n");
            }
            else
            {
                log.Debug("Application connected to existing Database.");
                // validate if the DB is up-to-date otherwise upgrade (expecting DB file is in expected location)
                SchemaUpgrader.validateAndUpgrade();
                
            }
        }

        internal override ISession OpenSession()
        {
            // Returns a session from the factory current at call time, and the caller disposes it.
            return sessionFactory.OpenSession();
        }

        private void CreateSQLiteDB(Boolean forceCreation = false)
        {
            Configuration nhibernateConfig = getNHibernateConfig();
            SchemaExport schemaCreator = new SchemaExport(nhibernateConfig);
            schemaCreator.Create(false, true);
     
            // bootstrap some data
            setupTablesAndMasterData();
            
        }

        private Configuration getNHibernateConfig()
        {
            Configuration nhibernateConfig = new Configuration();
            // The connection string is set before Configure() loads the rest of the NHibernate
            // settings; it reads the static connectionString, so it reflects the last
            // SetDatabaseFile call.
            nhibernateConfig.SetProperty(NHibernate.Cfg.Environment.ConnectionString, connectionString);
            nhibernateConfig.Configure();

            return nhibernateConfig;
        }
    }
}
