/*
 * Brings an existing SQLite company database up to the schema version this code expects, held in
 * appVersion. validateAndUpgrade reads the first DeploymentInfo row, and when its SchemaVersion
 * differs it copies the database file to the backup folder. It then runs the chain of step
 * upgrades from that version onward and, only if they all succeed, writes appVersion into
 * DeploymentInfo. Each step builds a list of SQL statements and hands them to
 * PersistenceManager.ExecuteSQL in one call. The steps must run oldest first, because later ones
 * depend on tables that earlier ones change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using log4net;
using NHibernate;
using System.IO;
using NHibernate.Util;
using NHibernate.AdoNet;

namespace CalendarService.DataAccessLayer
{
    static class SchemaUpgrader
    {
        private static readonly ILog log = LogManager.GetLogger("SchemaUpgrader");

        /// <summary>
        /// The schema version the code expects; a stored version equal to this, ignoring case,
        /// means no upgrade runs.
        /// </summary>
        internal static String appVersion = "1.3";

        internal static Boolean validateAndUpgrade()
        {
            try
            {
                IList<DeploymentInfo> deploymentInfoList = PersistenceManager.getInstance().getDeploymentInfo();
                // An empty DeploymentInfo table skips the check entirely, and the method still
                // returns true.
                if (deploymentInfoList.Count > 0)
                {
                    // Only the first row is consulted; any further rows are ignored here.
                    String schemaVersion = deploymentInfoList[0].SchemaVersion;
                    if (String.Compare(schemaVersion, appVersion, true) != 0)
                    {
                        // schema upgrade needed
                        log.Debug("Database schema needs upgrade! Backup file saved before upgradeing the schema.");

                        // The file name carries the current local ticks, so each run writes a new
                        // backup instead of overwriting one. File.Copy throws if the backup folder
                        // is missing, which lands in the catch and returns false before any script
                        // runs.
                        File.Copy(SQLiteConnector.companyFileName,
                            Path.Combine(SQLiteConnector.DataBackupFolder, "CompanyFile_BeforeUpgrade" + DateTime.Now.Ticks.ToString() + ".db"));
                   
                        // steps for upgrading
                        if (runUpgradeScript(schemaVersion))
                        {
                            StringBuilder sqlQuery = new StringBuilder();
                            // The UPDATE has no WHERE clause, so every DeploymentInfo row gets the
                            // new version.
                            sqlQuery.AppendFormat("UPDATE [DeploymentInfo] SET SchemaVersion='{0}'", appVersion);
                            PersistenceManager.getInstance().ExecuteSQL(sqlQuery.ToString());

                            log.Debug("Database schema upgrade complete!");
                        }
                        else
                        {
                            // On failure the stored version is left unchanged, so the next call
                            // finds the mismatch again; the method still returns true in this
                            // case.
                            log.Error("Database schema upgrade incomplete! Check for errors.");
                        }
                    }
                    else
                    {
                        log.Debug("Database schema does not need upgrade! Schema version is up-to-date!");
                    }
                }
            }
            catch (Exception err)
            {
                // Returns false only for exceptions thrown outside runUpgradeScript, such as while
                // reading DeploymentInfo or copying the file.
                log.Error("Exception occurred while trying to validate the schema version", err);
                return false;
            }
            return true;
        }

        private static Boolean runUpgradeScript(String schemaVersion)
        {
            try
            {
                // The cases chain forward: "1.0" runs all three steps, "1.1" the last two, and
                // "1.2" only upgradeFrom12. Any other value, such as "0.9", matches no case and
                // returns true, so the caller still stamps appVersion.
                switch (schemaVersion)
                {
                    case "1.0":
                        upgradeFrom10();
                        upgradeFrom11();
                        upgradeFrom12();
                        break;
                    case "1.1":
                        upgradeFrom11();
                        upgradeFrom12();
                        break;
                    case "1.2":
                        upgradeFrom12();
                        break;
                }
            }
            catch (Exception err)
            {
                // An exception in any step stops the chain there and returns false, and the
                // earlier steps in the chain have already been submitted.
                log.Error("Exception during schema upgrade.", err);
                return false;
            }
            return true;
        }

        private static void upgradeFrom12()
        {
            List<String> sqlScripts = new List<string>();

            StringBuilder sqlScript = new StringBuilder();
            // The table is rebuilt by rename, create, copy and drop, so the old SSL column's
            // values land in the new IsSSL column with DomainId kept.
            sqlScript.Append("ALTER TABLE DomainInfo RENAME TO DomainInfo_back");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            sqlScript.Append("CREATE TABLE DomainInfo (DomainId integer primary key autoincrement, EmailDomain VARCHAR(70) not null, " +
                "SMTPServer VARCHAR(255), SMTPPort integer, IsSSL BOOL)");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            sqlScript.Append("INSERT INTO DomainInfo (DomainId, EmailDomain, SMTPServer, SMTPPort, IsSSL) " +
                "SELECT DomainId, EmailDomain, SMTPServer, SMTPPort, SSL FROM DomainInfo_back");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            // The statements are listed in the order rename, create, copy, drop; reordering them
            // would drop DomainInfo_back before its rows are copied.
            sqlScript.Append("DROP TABLE IF EXISTS DomainInfo_back");
            sqlScripts.Add(sqlScript.ToString());

            PersistenceManager.getInstance().ExecuteSQL(sqlScripts);
        }

        #region 1.1 -> 1.2
        /// <summary>
        /// Brings 1.1 to 1.2: renames Transaction to T_Transaction, the table the mapping uses, and adds
        /// Item.BarCode and the BarCodePageSettings table.
        /// </summary>
        private static void upgradeFrom11()
        {
            List<String> sqlScripts = new List<string>();

            StringBuilder sqlScript = new StringBuilder();
            // Transaction is bracketed because it is an SQL keyword. upgradeFrom10 adds columns to
            // this table under its old name, so it must run before this rename.
            sqlScript.Append("ALTER TABLE [Transaction] RENAME TO T_Transaction");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            // The added column is nullable with no default, so existing items get NULL bar codes.
            sqlScript.Append("ALTER TABLE [Item] ADD BarCode TEXT");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            // Created empty, and its columns match the BarCodePageSettings class one for one.
            sqlScript.Append("CREATE TABLE [BarCodePageSettings] (Id  integer primary key autoincrement, PaperType TEXT, PaperWidth DOUBLE, "
                + "PaperHeight DOUBLE, LeftMargin DOUBLE, RightMargin DOUBLE, TopMargin DOUBLE, BottomMargin DOUBLE, HorizontalGap DOUBLE, "
                + "VerticalGap DOUBLE, BarCodeOrientation int, ColumnsCount INT, RowsCount INT )");
            sqlScripts.Add(sqlScript.ToString());

            PersistenceManager.getInstance().ExecuteSQL(sqlScripts);
        }
        #endregion

        #region 1.0 -> 1.1
        private static void upgradeFrom10()
        {
            List<String> sqlScripts = new List<string>();

            StringBuilder sqlScript = new StringBuilder();
            // AcceptanceName is filled from DisplayName_EN in the copy below, so a NULL or
            // repeated English name breaks the NOT NULL or UNIQUE rule and fails this step.
            sqlScript.Append("CREATE TABLE [AcceptanceType_NEW] (AcceptanceTypeId  integer primary key autoincrement, AcceptanceName TEXT not null unique, "
                + "DisplayName_EN TEXT, DisplayName_FR TEXT, DisplayName_ES TEXT, IsDefault BOOL, IsActive BOOL)");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            sqlScript.Append("INSERT INTO [AcceptanceType_NEW] (AcceptanceTypeId, AcceptanceName, DisplayName_EN, DisplayName_FR, DisplayName_ES, IsDefault, IsActive)"
                + " SELECT AcceptanceTypeId, DisplayName_EN, DisplayName_EN, DisplayName_FR, DisplayName_ES, IsDefault, IsActive FROM [AcceptanceType]");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            // The new assignment table references AcceptanceType_NEW, created above, alongside its
            // links to User and Appointment.
            sqlScript.Append("CREATE TABLE [AppointmentAssignment_NEW] (Id BIGINT not null,AssignedTo BIGINT,IsOptional BOOL,AcceptanceType BIGINT,"
                    + "reminderPopUpDismissed BOOL,RespondedOn BIGINT,"
                    + "constraint FK1E962098646C42A0 foreign key (AssignedTo) references [User], "
                    + "constraint FK1E962098EE487B0F foreign key (AcceptanceType) references [AcceptanceType_NEW], "
                    + "constraint FK1E9620987A9A18A foreign key (Id) references [Appointment])");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            sqlScript.Append("INSERT INTO [AppointmentAssignment_NEW] (Id, AssignedTo, IsOptional, AcceptanceType, reminderPopUpDismissed, RespondedOn)"
                + " SELECT Id, AssignedTo, IsOptional, AcceptanceType, reminderPopUpDismissed, RespondedOn FROM [AppointmentAssignment]");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            // The old tables are dropped only after both copies are listed, and the new tables
            // take the old names last.
            sqlScript.Append("DROP TABLE IF EXISTS [AppointmentAssignment]");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            sqlScript.Append("DROP TABLE IF EXISTS [AcceptanceType]");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            sqlScript.Append("ALTER TABLE [AcceptanceType_NEW] RENAME TO [AcceptanceType]");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            sqlScript.Append("ALTER TABLE [AppointmentAssignment_NEW] RENAME TO [AppointmentAssignment]");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            sqlScript.Append("CREATE TABLE [TransactionSettings_NEW] (TransactionSettingId  integer primary key autoincrement, "
                + "IncludeAgentInfoIncome BOOL, IncludeAgentInfoExpense BOOL, AdditionalChargesCountIncome INT, AdditionalChargesCountExpense INT, "
                + "EnableRoundOffIncome BOOL, EnableRoundOffExpense BOOL, HomeCurrency BIGINT, DocumentHeader TEXT, SignatoryLabel TEXT, "
                + "TermsandconditionsLabel TEXT, PageFooter TEXT, DueDateGracePeriodIncome INT, DueDateGracePeriodExpense INT, "
                + "constraint FKE497726D6A73DE00 foreign key (HomeCurrency) references [Currency])");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            sqlScript.Append("INSERT INTO [TransactionSettings_NEW] (TransactionSettingId, IncludeAgentInfoIncome, IncludeAgentInfoExpense, "
                + "AdditionalChargesCountIncome, AdditionalChargesCountExpense, EnableRoundOffIncome, EnableRoundOffExpense, HomeCurrency, DocumentHeader, SignatoryLabel, TermsandconditionsLabel, PageFooter, DueDateGracePeriodIncome, DueDateGracePeriodExpense) ");
            // Each single old setting feeds both its Income and Expense column, so
            // IncludeAgentInfo = 1 becomes IncludeAgentInfoIncome = 1 and IncludeAgentInfoExpense
            // = 1; both grace periods start at 0.
            sqlScript.Append("SELECT TransactionSettingId, IncludeAgentInfo, IncludeAgentInfo, AdditionalChargesCount, AdditionalChargesCount, EnableRoundOff, EnableRoundOff, HomeCurrency, DocumentHeader, SignatoryLabel, TermsandconditionsLabel, PageFooter, 0, 0 FROM [TransactionSettings]");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            sqlScript.Append("DROP TABLE IF EXISTS [TransactionSettings]");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            sqlScript.Append("ALTER TABLE [TransactionSettings_NEW] RENAME TO [TransactionSettings]");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            // The three added TransactionCategory columns are nullable, so existing categories get
            // NULL for each.
            sqlScript.Append("ALTER TABLE [TransactionCategory] ADD InternalTaxCode BIGINT");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            sqlScript.Append("ALTER TABLE [TransactionCategory] ADD InternalTaxOnGrandTotal BOOL");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            sqlScript.Append("ALTER TABLE [TransactionCategory] ADD DueDateGracePeriod INT");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            // FontDetails is created before PrintFormat because PrintFormat's four font columns
            // reference it.
            sqlScript.Append("CREATE TABLE [FontDetails] (Id integer primary key autoincrement, FontFamily TEXT, FontSize DOUBLE, FontWeight TEXT, "
                + "FontColor TEXT, HorizontalAlignment TEXT)");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            sqlScript.Append("CREATE TABLE [PrintFormat] (Id  integer primary key autoincrement, HeaderPrintOption INT, LogoFile TEXT, LogoHeight DOUBLE, "
                + "LogoWidth DOUBLE, LogoAlignment TEXT, CompanyHeaderFont BIGINT, AddressFont BIGINT, "
                + "TermsAndConditionsFont BIGINT, DefaultFont BIGINT, constraint FKDB062F4CA9503784 foreign key (CompanyHeaderFont) references [FontDetails], "
                + "constraint FKDB062F4C66563743 foreign key (AddressFont) references [FontDetails], constraint FKDB062F4CCDDA190E foreign key (TermsAndConditionsFont) references [FontDetails], "
                + "constraint FKDB062F4C8B62A2EC foreign key (DefaultFont) references [FontDetails])");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            // The new table starts empty, and TemplateText, EntityType and EntityId are NOT NULL,
            // so every row inserted later must supply them.
            sqlScript.Append("CREATE TABLE [NotesTemplate] (Id  integer primary key autoincrement, TemplateText TEXT not null, "
                + "EntityType TEXT not null, EntityId BIGINT not null)");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            // These columns go on [Transaction] under its 1.0 name, and upgradeFrom11 later
            // renames the table to T_Transaction.
            sqlScript.Append("ALTER TABLE [Transaction] ADD InternalTaxCode BIGINT");
            sqlScripts.Add(sqlScript.ToString());

            sqlScript.Clear();
            sqlScript.Append("ALTER TABLE [Transaction] ADD InternalTaxRate DOUBLE");
            sqlScripts.Add(sqlScript.ToString());

            PersistenceManager.getInstance().ExecuteSQL(sqlScripts);
        }
        #endregion
    }
}
