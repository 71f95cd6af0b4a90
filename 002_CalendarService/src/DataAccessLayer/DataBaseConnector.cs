/*
 * Chooses a database back end and drives it through one abstract connector: getInstance returns
 * the MySQL singleton for "mysql" in any letter case and the SQLite singleton for anything else.
 * Each connector owns one NHibernate session factory, built when its static instance is first
 * created, and hands out sessions from it through OpenSession. CreateDBIfNotExist checks for the
 * database and only creates it when it is absent. It then exports the mapped schema and calls the
 * shared seeding routine, which saves the user roles, a default administrator and then master data
 * through PersistenceManager.
 */
using System;
using MySql.Data.MySqlClient;
using NHibernate;
using NHibernate.Tool.hbm2ddl;
using log4net;
using System.IO;
using MySql.Data.Types;
using System.Data.SqlClient;
using Configuration = NHibernate.Cfg.Configuration;

namespace CalendarService.DataAccessLayer
{
    abstract class DataBaseConnector
    {
        internal abstract void SetDatabaseFile(string dbFile);
        internal abstract Boolean DBExist();
        internal abstract void CreateDBIfNotExist();
        internal abstract ISession OpenSession();

        internal static DataBaseConnector getInstance(string dbType)
        {
            // String.Compare with ignoreCase true makes "MySQL" or "MYSQL" match; null or any
            // other value, such as "sqlite", falls through to SQLite.
            if (String.Compare(dbType, "mysql", true) == 0)
            {
                return MySQLConnector.getInstance();
            }
            else
            {
                return SQLiteConnector.getInstance();
            }
       }

        /// <summary>
        /// Seeds a freshly created schema and is called only after the tables exist; each call
        /// saves new role and user objects.
        /// </summary>
        internal void setupTablesAndMasterData()
        {
            // user roles
            UserRole administratorRole = new UserRole();
            administratorRole.RoleName = "Administrator";
            administratorRole.IsDefault = false;
            administratorRole.Level = Constants.AdminUserLevel;
            PersistenceManager.getInstance().Save<UserRole>(administratorRole);

            UserRole powerUserRole = new UserRole();
            powerUserRole.RoleName = "Power User";
            powerUserRole.IsDefault = false;
            powerUserRole.Level = Constants.PowerUserLevel;
            PersistenceManager.getInstance().Save<UserRole>(powerUserRole);

            UserRole normalUserRole = new UserRole();
            normalUserRole.RoleName = "Normal User";
            // Normal User is the only one of the four roles flagged IsDefault.
            normalUserRole.IsDefault = true;
            normalUserRole.Level = Constants.NormalUserLevel;
            PersistenceManager.getInstance().Save<UserRole>(normalUserRole);

            UserRole noAccessUserRole = new UserRole();
            noAccessUserRole.RoleName = "No Access";
            noAccessUserRole.IsDefault = false;
            noAccessUserRole.Level = Constants.NoAccessLevel;
            PersistenceManager.getInstance().Save<UserRole>(noAccessUserRole);

            // default administrator user
            User adminUser = new User();
            adminUser.CreatedOn = DateTime.UtcNow.Ticks;
            adminUser.FirstName = "Administrator";
            adminUser.LastName = "Administrator";
            // The administrator role was saved above, so the user refers to a role that is already
            // persisted.
            adminUser.UserRole = administratorRole;
            adminUser.IsActive = true;
            adminUser.LastModifiedOn = DateTime.UtcNow.Ticks;
            adminUser.UserName = "admin";
            adminUser.Password = "!#/)zW??C?J\u000EJ?\u001F?";
            PersistenceManager.getInstance().Save<User>(adminUser);

            //Masterdatasetup
            MasterDataManager.setupMasterData();
        }
    }

    class MySQLConnector : DataBaseConnector, IDisposable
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
        /// Created during type initialization, so the session factory is built on first use of the
        /// class, and a configuration error surfaces as a TypeInitializationException.
        /// </summary>
        private static MySQLConnector instance = new MySQLConnector();

        private MySQLConnector()
        {
            Configuration nhibernateConfig = getNHibernateConfig();

            sessionFactory = nhibernateConfig.BuildSessionFactory();
        }

        internal static MySQLConnector getInstance()
        {
            return instance;
        }

        ~MySQLConnector()
        {
            Dispose();
            sessionFactory = null;
        }

        /// <summary>
        /// Setting sessionFactory to null after closing it makes repeated calls do nothing, such as
        /// the finalizer running after an explicit Dispose.
        /// </summary>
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

        /// <summary>
        /// Does nothing, because DBExist and CreateDBIfNotExist take the MySQL connection string
        /// from the NHibernate configuration rather than from a file.
        /// </summary>
        internal override void SetDatabaseFile(string dbFile)
        {
        }

        internal override bool DBExist()
        {
            Configuration nhibernateConfig = new Configuration().Configure();

            // Swapping the database name for INFORMATION_SCHEMA points the connection at the
            // server catalog, which opens even when CalendarDB does not exist yet; the query then
            // returns a row only if CalendarDB is present.
            string connectString = nhibernateConfig.Properties["connection.connection_string"].Replace("CalendarDB", "INFORMATION_SCHEMA");
            string query = "SELECT SCHEMA_NAME FROM INFORMATION_SCHEMA.SCHEMATA WHERE SCHEMA_NAME ='CalendarDB'";
            Boolean dbExists = false;
            
            using (MySqlConnection conn = new MySqlConnection(connectString))
            {
                conn.Open();
                using (MySqlCommand cmd = new MySqlCommand(query, conn))
                {
                    using (MySqlDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            dbExists = true;
                        }
                    }
                }
            }
            return dbExists;
        }

        internal override void CreateDBIfNotExist()
        {
            Configuration nhibernateConfig = new Configuration().Configure();
            string connectString = nhibernateConfig.Properties["connection.connection_string"].Replace("CalendarDB", "INFORMATION_SCHEMA"); 
            string query = "SELECT SCHEMA_NAME FROM INFORMATION_SCHEMA.SCHEMATA WHERE SCHEMA_NAME ='CalendarDB'";
            Boolean dbExists = false;

            using (MySqlConnection conn = new MySqlConnection(connectString))
            {         
                conn.Open();
                using (MySqlCommand cmd = new MySqlCommand(query, conn))
                {
                    using (MySqlDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            dbExists = true;
                        }
                    }
                }
                // The create, schema export and seeding run only when the catalog query found no
                // CalendarDB, so an existing database and its data are left as they are.
                if (!dbExists)
                {
                    string createDbScript = "CREATE DATABASE IF NOT EXISTS CalendarDB;";
                    using (MySqlCommand cmd = new MySqlCommand(createDbScript, conn))
                    {
                        cmd.ExecuteReader();

                        SchemaExport schemaCreator = new SchemaExport(nhibernateConfig);
                        // Create(false, true) does not print the DDL script but does run it
                        // against the database, creating every mapped table.
                        schemaCreator.Create(false, true);
                    }
                    // bootstrap some data
                    setupTablesAndMasterData();
                }
            }
        }

        internal override ISession OpenSession()
        {
            // Each call opens a new session on the shared factory, and the caller owns it and must
            // dispose it; this throws NullReferenceException once Dispose has run.
            return sessionFactory.OpenSession();
        }

        private Configuration getNHibernateConfig()
        {
            Configuration nhibernateConfig = new Configuration();
            nhibernateConfig.SetProperty(NHibernate.Cfg.Environment.ConnectionString, connectionString);
            nhibernateConfig.Configure();

            return nhibernateConfig;
        }
    }
}
