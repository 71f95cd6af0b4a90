/*
 * Seeds reference data from XML files embedded in the assembly and saves each record through
 * PersistenceManager. The public setupMasterData walks a fixed list of resource names. The private
 * overload parses one file, builds an object for every Item element from the class named in its
 * Class attribute, copies the other attributes onto same-named properties, and fills object
 * properties from Reference child elements by looking up rows that are already saved. Those
 * lookups go through getReferenceEntity, which loads all rows of a class once into the static
 * refDictionary, so the order of the files matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.IO;
using log4net;

namespace CalendarService.DataAccessLayer
{
    internal class MasterDataManager
    {
        private static readonly ILog log = LogManager.GetLogger("MasterDataManager");

        /// <summary>
        /// Resource names; GetResourceTextFile prefixes each with
        /// CalendarService.DataAccessLayer.MasterDataXML. to locate it.
        /// </summary>
        static string deploymentDetailsFile = "MasterData_DeploymentInfo.xml";
        static string countryMasterDataFile = "MasterData_Country.xml";
        static string contactMasterDataFile = "MasterData_ContactType.xml";
        static string taskStatusMasterDataFile = "MasterData_TaskStatus.xml";
        static string taskTypeMasterDataFile = "MasterData_TaskType.xml";
        static string taskPriorityMasterDataFile = "MasterData_TaskPriority.xml";
        static string appointmentPriorityMasterDataFile = "MasterData_AppointmentPriority.xml";
        static string acceptanceTypeMasterDataFile = "MasterData_AcceptanceType.xml";
        static string appointmentCategoryMasterDataFile = "MasterData_AppointmentCategory.xml";
        static string appointmentStatusMasterDataFile = "MasterData_AppointmentStatus.xml";
        static string appointmentTypeMasterDataFile = "MasterData_AppointmentType.xml";
        static string domainInfoMasterDataFile = "MasterData_DomainInfo.xml";
        static string duesSourceTypeMasterDataFile = "MasterData_DuesSourceType.xml";
        static string discountMasterDataFile = "MasterData_DiscountCode.xml";
        static string additionalChargesMasterDataFile = "MasterData_AdditionalChargesLabel.xml";
        static string transactionSettingsMasterDataFile = "MasterData_TransactionSettings.xml";
        static string transactionTypeMasterDataFile = "MasterData_TransactionType.xml";
        static string transactionCategoryMasterDataFile = "MasterData_TransactionCategory.xml";
        static string paymentMethodMasterDataFile = "MasterData_PaymentMethod.xml";
        static string itemTypeMasterDataFile = "MasterData_ItemType.xml";
        static string taxCodeMasterDataFile = "MasterData_TaxCode.xml";
        static string unitOfMeasureDataFile = "MasterData_UnitOfMeasure.xml";
        static string ItemMasterDataFile = "MasterData_Item.xml";
        static string CurrencyMasterDataFile = "MasterData_Currency.xml";
        static string BankTransactionTypeMasterDataFile = "MasterData_BankTransactionType.xml";
        
        /// <summary>
        /// Cache of every stored row per referenced class, keyed by the RefClass text exactly as
        /// written in the XML. It is filled on the first lookup of a class and never reloaded, so
        /// rows saved after that lookup are not seen through it.
        /// </summary>
        private static Dictionary<string, List<object>> refDictionary = new Dictionary<string, List<object>>();

        /// <summary>
        /// A file whose items reference another class must come after the file that saves that
        /// class, and no earlier lookup of that class may fill the cache first. A missing resource
        /// or malformed XML throws out of this method, and the files after it are not loaded.
        /// </summary>
        internal static void setupMasterData()
        {
            setupMasterData(CurrencyMasterDataFile);
            setupMasterData(deploymentDetailsFile);
            setupMasterData(countryMasterDataFile);
            setupMasterData(contactMasterDataFile);
            setupMasterData(taskStatusMasterDataFile);
            setupMasterData(taskTypeMasterDataFile);
            setupMasterData(taskPriorityMasterDataFile);
            setupMasterData(discountMasterDataFile);
            setupMasterData(additionalChargesMasterDataFile);
            setupMasterData(transactionSettingsMasterDataFile);
            setupMasterData(transactionTypeMasterDataFile);
            setupMasterData(transactionCategoryMasterDataFile);
            setupMasterData(paymentMethodMasterDataFile);
            setupMasterData(itemTypeMasterDataFile);
            setupMasterData(taxCodeMasterDataFile);
            setupMasterData(appointmentPriorityMasterDataFile);
            setupMasterData(acceptanceTypeMasterDataFile);
            setupMasterData(appointmentCategoryMasterDataFile);
            setupMasterData(appointmentStatusMasterDataFile);
            setupMasterData(appointmentTypeMasterDataFile);
            setupMasterData(domainInfoMasterDataFile);
            setupMasterData(duesSourceTypeMasterDataFile);
            setupMasterData(unitOfMeasureDataFile);
            setupMasterData(ItemMasterDataFile);
            setupMasterData(BankTransactionTypeMasterDataFile);
        }

        private static void setupMasterData(string masterDataFile)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and external entities named in the file are not fetched.
            doc.XmlResolver = null;
            doc.LoadXml(GetResourceTextFile(masterDataFile));

            XmlNodeList nodes = doc.GetElementsByTagName("Item");

            foreach (XmlNode node in nodes)
            {
                // This is read outside the try block, so an Item without a Class attribute throws
                // and stops both this file and every file after it.
                String className = node.Attributes.GetNamedItem("Class").Value;

                var assembly = Assembly.GetExecutingAssembly();
                
                try
                {
                    // The name is prefixed with the namespace and matched ignoring case; an
                    // unknown class throws, and the catch below skips only this item.
                    Type type = assembly.GetType("CalendarService." + className, true, true);
                    Object entity = Activator.CreateInstance(type);

                    foreach (XmlAttribute xa in node.Attributes)
                    {
                        String prop = xa.Name;
                        String value = xa.Value;
                        // The Class attribute itself and blank values are skipped, so the property
                        // keeps its default; for example IsDefault="" leaves it false.
                        if (string.Compare(prop, "Class", true) != 0 && !string.IsNullOrWhiteSpace(value))
                        {
                            // The attribute name must match a public property exactly, case
                            // included, or GetProperty returns null and the item is skipped.
                            // Convert.ChangeType turns the text into the property's type, so
                            // "true" becomes a bool and "12" a long.
                            type.GetProperty(prop).SetValue(entity, Convert.ChangeType(value, type.GetProperty(prop).PropertyType), null);
                        }
                    }

                    foreach (XmlNode childNode in node.ChildNodes)
                    { 
                        if(string.Compare(childNode.Name,"Reference", true) == 0)
                        {
                            string refClass = childNode.Attributes.GetNamedItem("RefClass").Value;
                            String refProperty = childNode.Attributes.GetNamedItem("RefProperty").Value;
                            String refValue = childNode.Attributes.GetNamedItem("RefPropertyValue").Value;
                            String propertyName = childNode.Attributes.GetNamedItem("PropertyName").Value;

                            Object refEntity = getReferenceEntity(refClass, refProperty,  refValue);
                            // A Reference needs RefClass, RefProperty, RefPropertyValue and
                            // PropertyName attributes. Convert.ChangeType passes the found object
                            // through only when its runtime type is the property type; when no row
                            // matched, a reference-type property is set to null.
                            type.GetProperty(propertyName).SetValue(entity, Convert.ChangeType(refEntity, type.GetProperty(propertyName).PropertyType), null);
                        }
                    }

                    PersistenceManager.getInstance().Save(entity);
                }
                catch (Exception e)
                {

                    log.Error("Exception in MasterDataManager for master file - " + masterDataFile, e);
                }

            }
        }

        /// <summary>
        /// Returns the first cached row of the class whose refProperty value, turned into text,
        /// equals refPropertyValue exactly, or null when none does.
        /// </summary>
        private static Object getReferenceEntity(string refClassName, string refProperty, string refPropertyValue)
        {
            Object results = null;

            var assembly = Assembly.GetExecutingAssembly();
            Type type = assembly.GetType("CalendarService." + refClassName, true, true);

            if (!refDictionary.ContainsKey(refClassName))
            {
                // RetrieveAll is generic, so it is closed over the runtime type and invoked by
                // reflection with the arguments null and true.
                MethodInfo method = typeof(PersistenceManager).GetMethod("RetrieveAll");
                MethodInfo generic = method.MakeGenericMethod(type);
                object[] arguments = new object[] { null, true };
                object list = generic.Invoke(PersistenceManager.getInstance(), arguments);

                refDictionary[refClassName] = ((IEnumerable)list).Cast<object>().ToList();
            }

            if (refDictionary.ContainsKey(refClassName))
            {
                List<Object> l = refDictionary[refClassName];
                foreach (Object obj in l)
                {
                    // Matching uses ordinal string equality on ToString: a long 7 matches "7" but
                    // not "07". A row whose property is null throws here, and the caller's catch
                    // turns that into a skipped item.
                    Object value = Convert.ChangeType(type.GetProperty(refProperty).GetValue(obj, null), 
                                        type.GetProperty(refProperty).PropertyType);
                    if (refPropertyValue == value.ToString())
                    {
                        results = obj;
                        break;
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Reads an embedded resource as text. When no resource has that name, the stream is null
        /// and the StreamReader constructor throws.
        /// </summary>
        private static string GetResourceTextFile(string filename)
        {
            string result = string.Empty;

            using (Stream stream = System.Reflection.Assembly.GetExecutingAssembly().
                       GetManifestResourceStream("CalendarService.DataAccessLayer.MasterDataXML." + filename))
            {
                using (StreamReader sr = new StreamReader(stream))
                {
                    result = sr.ReadToEnd();
                }
            }
            return result;
        }

    }
}
