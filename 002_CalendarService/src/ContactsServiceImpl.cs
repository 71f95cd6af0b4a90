/*
 * Serves the application's data operations as a WCF service: contacts, tasks, users, notes
 * templates, items and tax codes, transactions, bank accounts, appointments, company settings,
 * calendar widgets, dues and deployment settings. Each public operation gets the
 * PersistenceManager singleton. Through it, the operation reads or saves NHibernate-mapped
 * entities or runs SQL strings built by hand. Where the contract uses DTOs, the converter classes
 * turn entities into them. Lookup lists for editing screens get a CanDelete flag from grouped
 * reference-count queries, and several deletions only clear IsActive, which changes those counts
 * and the active-only listings. Many operations re-read the calling user and compare its role
 * level with Constants to narrow what they return or allow, and failures in the guarded blocks are
 * rethrown as a FaultException carrying a CalendarServiceFault.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.Text;

using NHibernate;
using NHibernate.Criterion;

using CalendarService.DTO;
using CalendarService.Filter;
using CalendarService.Converters;
using CalendarService.ServiceFaults;
using CalendarService.Internal;
using CalendarService.Helpers;
using CalendarService.ServiceImpl;

namespace CalendarService
{
    /// <summary>
    /// The class has no instance fields, so one instance can serve any number of calls. Shared
    /// state lives only in the static logger and in whatever PersistenceManager.getInstance()
    /// returns, which the operations fetch again at each call rather than keeping.
    /// </summary>
    public class ContactsServiceImpl : IContactsService
    {
        /// <summary>
        /// One static logger for the class, registered under a fixed string rather than the type.
        /// Every instance writes to the same log4net logger, and configuration can target it by
        /// that name.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("ContactsServiceImpl");
        
        /// <summary>
        /// Returns all Country rows without any filter. The null first argument sits where
        /// GetUserList passes "LastName", the slot for a property to sort on.
        /// </summary>
        public IList<Country> GetCountryList()
        {
            IList<Country> outputLst = null;
            try
            {
                PersistenceManager pm = PersistenceManager.getInstance();

                // The true second argument matches the flag that other calls pair with a sort
                // property. No entity-to-DTO conversion happens, so the mapped entities go back to
                // the client directly.
                outputLst = pm.RetrieveAll<Country>(null, true);
            }
            catch (Exception ex)
            {
                // This is the pattern repeated through the class. The exception is logged, then
                // wrapped, so the client receives a typed fault rather than an unhandled exception
                // that would fault the channel.
                log.Error("Exception", ex);

                // The fault carries the operation label, the fixed text "DB Failure", the code -1
                // and the caught exception, while the FaultReason shown to the client stays
                // generic. The same block closes nearly every operation below, and only the label
                // changes.
                CalendarServiceFault fault = new CalendarServiceFault("GetCountryList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }

            return outputLst;
        }

        /// <summary>
        /// Same shape as GetCountryList: all Currency rows, unfiltered. Any persistence exception
        /// becomes a fault labelled GetCurrencyList.
        /// </summary>
        public IList<Currency> GetCurrencyList()
        {
            IList<Currency> outputLst = null;
            try
            {
                PersistenceManager pm = PersistenceManager.getInstance();

                outputLst = pm.RetrieveAll<Currency>(null, true);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetCurrencyList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }

            return outputLst;
        }

        /// <summary>
        /// Lists active contact types and flags which ones may be deleted. It first counts active
        /// contacts per type, then loads the active types and marks a type deletable only when no
        /// active contact points at it.
        /// </summary>
        public IList<ContactType> GetContactTypeList()
        {
            IList<ContactType> outputLst = null;
            try
            {
                // Maps a type id to the number of active contacts that use it. Ids with no active
                // contacts never get a key, and the lookup below treats that the same as a count
                // of zero.
                Dictionary<long, int> refCount = new Dictionary<long, int>();
                // The SQL returns one row per ContactType value among rows with IsActive='1'.
                // DeleteContact only sets IsActive to 0, so a type whose contacts have all been
                // deleted drops out of this result and becomes deletable again.
                IList<RefCount> RefCountLst = PersistenceManager.getInstance().ExecuteQueryRefCount(
                    "SELECT ContactType AS Id, count(*)  AS Count FROM Contacts WHERE IsActive='1' GROUP BY ContactType"
                    );

                foreach (RefCount refCountItem in RefCountLst)
                {
                    // The indexer is used rather than Add, so a repeated id in the result
                    // overwrites the earlier count instead of throwing.
                    refCount[refCountItem.Id] = refCountItem.Count;
                }

                outputLst = PersistenceManager.getInstance().RetrieveEquals<ContactType>("IsActive", true, null, true);
                foreach (ContactType item in outputLst)
                {
                    // Worked case: the count query returns the row (4, 2) and type 5 is absent.
                    // Type 4 ends with CanDelete false and type 5 with CanDelete true. The flag is
                    // set on the loaded entities themselves and is returned with them.
                    item.CanDelete = true;
                    if (refCount.ContainsKey(item.ContactTypeId) && refCount[item.ContactTypeId] > 0)
                    {
                        item.CanDelete = false;
                    }
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetTypeList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            // The list of entities is returned as loaded. An empty table gives an empty list from
            // the persistence layer rather than a fault.
            return outputLst;
        }

        public void SaveContactTypeList(IList<ContactType> contactTypeList)
        {
            try
            {
                // Saves the contact types in the order given, with one Save call each. A failure
                // on one item stops the loop and becomes a fault, and the items before it have
                // already been passed to Save. An empty list does nothing.
                foreach (ContactType item in contactTypeList)
                {
                    PersistenceManager.getInstance().Save(item);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveContactTypeList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        /// <summary>
        /// Builds the contact listing. The criteria come from the filter, the results are sorted by
        /// contact type, first name and last name, and each contact is converted to a DTO for the
        /// given language id.
        /// </summary>
        public IList<ContactDTO> GetContactList(ContactsFilter filter, int langId)
        {
            IList<ContactDTO> outputLst = null;
            try
            {
                // Temp wait to figure out type criteria in nhibernate
                long? typeFilter = null;
                // The type filter is lifted out of the filter object and cleared before the
                // criteria are built, so ListingFilterHelper never sees it. It is applied in
                // memory to the loaded results instead, and the caller's filter object is left
                // with typeFilter set to null.
                if (filter.typeFilter != null)
                {
                    typeFilter = filter.typeFilter.ContactTypeId;
                    filter.typeFilter = null;
                }

                // The three sort properties pair with the three flags by position, all true here,
                // so the order of the arrays is the order of the sort.
                IList<Contact> resultList = PersistenceManager.getInstance().RetrieveAllMultipleSort<Contact>(
                    ListingFilterHelper.getCriteriaForContacts(filter), new string[] { "ContactType", "FirstName", "LastName" }, new bool[] { true, true, true }
                    );

                outputLst = new List<ContactDTO>();
                foreach (Contact item in resultList)
                {
                    // Worked case: with a type filter of 3 and loaded contacts whose types are 3,
                    // 5 and 3, the second contact is skipped and two DTOs are returned. With no
                    // type filter, the short circuit means item.ContactType is never read.
                    if (typeFilter != null && typeFilter != item.ContactType.ContactTypeId)
                    {
                        continue;
                    }
                    
                    outputLst.Add(ContactConverter.convertEntity2DTO(item, langId));
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetContactList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            // The output is always a new list, so a call that matches no contacts returns an empty
            // list, not null.
            return outputLst;
        }

        /// <summary>
        /// Returns a light reference list of active contacts, sorted by first name and then last
        /// name, optionally narrowed to one contact type.
        /// </summary>
        public IList<ContactRefDTO> GetContactListForReference(ContactType contactType)
        {
            IList<ContactRefDTO> outputLst = null;
            try
            {
                IList<Contact> resultList = null;

                String[] sortBy = { "FirstName", "LastName" };
                bool[] sortType = { true, true };

                resultList = PersistenceManager.getInstance().RetrieveAllMultipleSort<Contact>(
                    PersistenceManager.BuildEqCriteria("IsActive", true), sortBy, sortType
                    );

                // A null type passes every loaded contact to the list overload of convertForRef.
                // Otherwise the single-contact overload is applied to each contact whose type id
                // equals the requested one; ids are compared, not object references.
                if (contactType == null)
                {
                    outputLst = ContactConverter.convertForRef(resultList);
                }
                else
                {
                    outputLst = new List<ContactRefDTO>();
                    foreach (Contact contact in resultList)
                    {
                        if (contact.ContactType.ContactTypeId == contactType.ContactTypeId)
                        {
                            outputLst.Add(ContactConverter.convertForRef(contact));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetContactListForReference", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public ContactDetailDTO GetContactDetail(long contactId)
        {
            ContactDetailDTO outputDTO = null;
            try
            {
                // Looks the contact up by its Id. If several rows came back, only the first is
                // used.
                IList<Contact> contactList = PersistenceManager.getInstance().RetrieveEquals<Contact>("Id", contactId, null, true);
                
                // When no row matches, the method returns null rather than raising a fault, so
                // callers must handle a null detail.
                if (contactList.Count > 0)
                {
                	outputDTO = ContactConverter.convertEntity2DetailDTO(contactList[0]);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetContactDetail", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputDTO;
        }

        /// <summary>
        /// Converts the DTO into a Contact and stamps creation and modification data. It saves the
        /// address first when one is supplied, then the contact, and returns true whenever no
        /// exception occurs; any failure becomes a fault instead of false.
        /// </summary>
        public bool SaveContactWithAddress(ContactDetailDTO contactDto, UserDetailDTO userDTO)
        {
            try
            {
                Contact contact = ContactConverter.convertDTO2Entity(contactDto);
                User loggedInUser = UserConverter.convert(userDTO);

                // An Id of -1 marks a contact that is not yet stored. Only then are the creator,
                // creation time and IsActive set, so an update keeps whatever the converter put in
                // those fields.
                if (-1 == contactDto.Id)
                {
                    contact.CreatedBy = loggedInUser;
                    // Times are stored as DateTime.UtcNow.Ticks, held as a long: the count of
                    // 100-nanosecond intervals since 0001-01-01 UTC. Every timestamp in this class
                    // uses the same form.
                    contact.CreatedOn = DateTime.UtcNow.Ticks;
                    contact.IsActive = true;
                }

                contact.LastModifiedBy = loggedInUser;
                contact.LastModifiedOn = DateTime.UtcNow.Ticks;

                if (contactDto.Address != null)
                {
                    contact.Address = AddressConverter.convertDTO2Entity(contactDto.Address);

                    // Address ids follow the same rule as contact ids. -1 means a new address that
                    // gets creation stamps; any other value is copied onto the converted address
                    // so that Save targets the stored row.
                    if (contactDto.Address.AddressId == -1)
                    {
                        contact.Address.CreatedBy = loggedInUser;
                        contact.Address.CreatedOn = DateTime.UtcNow.Ticks;
                    }
                    else
                    {
                        contact.Address.AddressId = contactDto.Address.AddressId;
                    }

                    contact.Address.LastModifiedBy = loggedInUser;
                    contact.Address.LastModifiedOn = DateTime.UtcNow.Ticks;

                    // The address is saved before the contact. The contact, which now refers to
                    // this address, is therefore saved pointing at an address already handed to
                    // the persistence layer.
                    PersistenceManager.getInstance().Save<Address>(contact.Address);
                }

                PersistenceManager.getInstance().Save<Contact>(contact);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveContactWithAddress", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return true;
        }

        public bool DeleteContact(ContactDetailDTO contactDto, UserDetailDTO userDTO)
        {
            try
            {
                // Loads the contact to confirm it exists. A missing id returns false; a found one
                // is deactivated with a direct SQL UPDATE instead of being removed.
                IList<Contact> contactList = PersistenceManager.getInstance().RetrieveEquals<Contact>("Id", contactDto.Id, null, true);
                if (contactList.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();

                    // update the contact mark it as inactive
                    sb.AppendFormat("UPDATE Contacts SET IsActive='{0}', LastModifiedBy='{1}', LastModifiedOn='{2}' WHERE Id={3}", 0, userDTO.Id, DateTime.UtcNow.Ticks, contactList[0].Id);

                    // The row stays in Contacts with IsActive 0 and the deleting user and time
                    // recorded. GetContactTypeList only counts rows with IsActive='1', so the
                    // contact no longer blocks deletion of its type.
                    PersistenceManager.getInstance().ExecuteSQL(sb.ToString());

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("DeleteContact", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }



        #region Tasks

        /// <summary>
        /// Same reference-count pattern as GetContactTypeList, applied to task types. Active tasks
        /// are counted per TaskType, and a type is deletable only when no active task uses it.
        /// </summary>
        public IList<TaskType> GetTaskTypeList()
        {
            IList<TaskType> outputLst = null;
            try
            {
                Dictionary<long, int> refCount = new Dictionary<long, int>();
                IList<RefCount> RefCountLst = PersistenceManager.getInstance().ExecuteQueryRefCount(
                    "SELECT TaskType AS Id, count(*)  AS Count FROM Task WHERE IsActive='1' GROUP BY TaskType"
                    );

                foreach (RefCount refCountItem in RefCountLst)
                {
                    refCount[refCountItem.Id] = refCountItem.Count;
                }
                
                outputLst = PersistenceManager.getInstance().RetrieveEquals<TaskType>("IsActive",true, null, true);

                foreach (TaskType item in outputLst)
                {
                    item.CanDelete = true;
                    // Keyed by TypeId, the identifier property of TaskType. For example, a count
                    // row (2, 7) makes the type with TypeId 2 undeletable.
                    if (refCount.ContainsKey(item.TypeId) && refCount[item.TypeId] > 0)
                    {
                        item.CanDelete = false;
                    }
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetTaskTypeList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        /// <summary>
        /// Returns all task statuses, unfiltered and unconverted.
        /// </summary>
        public IList<TaskStatus> GetTaskStatusList()
        {
            IList<TaskStatus> outputLst = null;
            try
            {
                outputLst = PersistenceManager.getInstance().RetrieveAll<TaskStatus>(null, true);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetTaskStatusList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        /// <summary>
        /// Returns all task priorities, unfiltered and unconverted.
        /// </summary>
        public IList<TaskPriority> GetTaskPriorityList()
        {
            IList<TaskPriority> outputLst = null;
            try
            {
                outputLst = PersistenceManager.getInstance().RetrieveAll<TaskPriority>(null, true);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetTaskPriorityList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public IList<TaskDTO> GetTaskList(UserDetailDTO userDTO, TaskFilter filter, int langId)
        {
            // The list starts empty, so any path that finds no single matching user returns an
            // empty list rather than null.
            IList<TaskDTO> outputLst = new List<TaskDTO>();
            try
            {
                // Lists tasks visible to the calling user. The user is re-read from the database
                // by id, and if the lookup gives anything other than exactly one user, no tasks
                // are queried.
                IList<User> userList = PersistenceManager.getInstance().RetrieveEquals<User>("Id", userDTO.Id, null, true);
                if (userList != null && userList.Count == 1)
                {
                    User user = userList[0];
                    IList<Task> resultList = null;
                    // A user whose role level is at or below NormalUserLevel is set as the
                    // filter's userFilter. Higher levels keep whatever user filter the caller
                    // sent. The filter object is changed in place.
                    if (user.UserRole.Level <= Constants.NormalUserLevel)
                    {
                        filter.userFilter = user;
                    }

                    AbstractCriterion criterion = ListingFilterHelper.getCriteriaForTask(filter);
                    // Results are ordered by DueDateTime with the flag true, then each task is
                    // converted with the language id.
                    resultList = PersistenceManager.getInstance().Retrieve<Task>(criterion, "DueDateTime", true);
                    

                    foreach (Task result in resultList)
                    {
                        TaskDTO item = TaskConverter.convert(result, langId);

                        outputLst.Add(item);
                    }
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetTaskList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public TaskDetailDTO GetTaskDetail(long Id, UserDetailDTO userDTO)
        {
            TaskDetailDTO outputDTO = null;
            try
            {
                IList<User> userList = PersistenceManager.getInstance().RetrieveEquals<User>("Id", userDTO.Id, null, true);
                // The calling user must resolve to exactly one stored user before the task is
                // read, but nothing else about that user is checked. A missing task or user gives
                // null.
                if (userList != null && userList.Count == 1)
                {
                    IList<Task> resultList = PersistenceManager.getInstance().RetrieveEquals<Task>("Id", Id, null, true);
                    if (resultList.Count > 0)
                    {
                        outputDTO = TaskConverter.convertToDetailDTO(resultList[0]);
                    }
                }               

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetTaskDetail", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputDTO;
        }

        public bool SaveTask(TaskDetailDTO taskDTO, UserDetailDTO userDTO)
        {
            try
            {
                // Converts and saves a task, stamping creation data only for Id -1 and
                // modification data on every save. The method returns true whenever no exception
                // occurs.
                Task task = TaskConverter.convert(taskDTO);
                User loggedInUser = UserConverter.convert(userDTO);

                if (-1 == taskDTO.Id)
                {
                    task.CreatedBy = loggedInUser;
                    task.CreatedOn = DateTime.UtcNow.Ticks;
                    task.IsActive = true;
                }

                // The reminder flag is cleared on every save. A task whose reminder popup was
                // dismissed through DismissTasksReminder therefore shows its reminder again after
                // any edit.
                task.reminderPopUpDismissed = false;
                task.LastModifiedBy = loggedInUser;
                task.LastModifiedOn = DateTime.UtcNow.Ticks;
                // Status and AssignedTo are set here from the DTO after conversion. AssignedTo
                // goes through convertFromMapping, the reverse of the form GetUserListForReference
                // produces, and a null assignee stays null.
                task.Status = taskDTO.Status;
                task.AssignedTo = taskDTO.AssignedTo != null ? UserConverter.convertFromMapping(taskDTO.AssignedTo) : null;

                PersistenceManager.getInstance().Save<Task>(task);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveTask", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return true;
        }

        public bool DeleteTask(TaskDetailDTO taskDto, UserDetailDTO user)
        {
            try
            {
                IList<Task> resultList = PersistenceManager.getInstance().RetrieveEquals<Task>("Id", taskDto.Id, null, true);

                // Only the user who created the task may deactivate it. For anyone else, or for an
                // unknown id, nothing changes and the method still returns true. A stored task
                // with a null CreatedBy makes this comparison throw, which ends in the fault.
                if (resultList.Count > 0 && resultList[0].CreatedBy.Id == user.Id)
                {
                    StringBuilder sb = new StringBuilder();

                    // update task -- mark it as inactive
                    sb.AppendFormat("UPDATE Task SET IsActive='{0}', LastModifiedBy='{1}', LastModifiedOn='{2}' WHERE Id={3}",
                                    0, user.Id, DateTime.UtcNow.Ticks, taskDto.Id);

                    // Soft delete in the same form as DeleteContact: IsActive goes to 0 with the
                    // modifying user and time recorded, and the row remains.
                    PersistenceManager.getInstance().ExecuteSQL(sb.ToString());
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("DeleteTask", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return true;
        }


        public bool UpdateStatus(long Id, TaskStatus status, string comments, long userId)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // The AssignedTo condition uses the same userId as the modifier, so only a call
                // from the assignee changes a row; any other caller updates zero rows and still
                // gets true. Comments pass through escapeSqlValue. A null comment comes back null,
                // which AppendFormat writes as empty, leaving Comments=''.
                sb.AppendFormat("UPDATE Task SET Status='{0}', Comments='{1}', LastModifiedBy='{2}', LastModifiedOn='{3}' WHERE Id={4} AND AssignedTo={5}",
                    status.StatusId, escapeSqlValue(comments), userId, DateTime.UtcNow.Ticks, Id, userId);

                PersistenceManager.getInstance().ExecuteSQL(sb.ToString()); 
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("UpdateStatus", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return true;
        }

        public void UpdateGoogleTaskId(long taskId, string googleTaskId)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // Stores an externally issued task identifier on the row. The value is escaped the
                // same way as comments, and a null one is written as an empty string.
                sb.AppendFormat("UPDATE Task SET GoogleTaskId='{0}' WHERE Id={1}", escapeSqlValue(googleTaskId), taskId);

                PersistenceManager.getInstance().ExecuteSQL(sb.ToString()); 
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("UpdateGoogleTaskId", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public void SaveTaskTypeList(IList<TaskType> typeLst)
        {
            try
            {
                // Same save loop as SaveContactTypeList, for task types: one Save per item in
                // order, stopping at the first failure.
                foreach (TaskType item in typeLst)
                {
                    PersistenceManager.getInstance().Save(item);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveTaskTypeList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }


        public void DismissTasksReminder(IList<long> taskList, UserDetailDTO userDTO)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                // Marks the reminders of several tasks as dismissed in one statement, limited to
                // tasks assigned to the caller. getIdList turns [4, 9] into "4,9", giving "Id
                // In(4,9)". An empty list makes getIdList throw, which surfaces as a fault.
                // SaveTask clears this flag again.
                sb.AppendFormat("UPDATE Task SET reminderPopUpDismissed=1 WHERE Id In({0}) AND AssignedTo={1}", getIdList(taskList), userDTO.Id);

                PersistenceManager.getInstance().ExecuteSQL(sb.ToString());
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("DismissTasksReminder", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        #endregion

        #region Users

        public IList<UserDTO> GetUserList(int langId)
        {
            IList<UserDTO> outputLst = null;
            try
            {
                // Loads every user with no active filter, sorted by LastName, and converts each
                // one for listing with the language id. The local named RefCountLst holds users
                // here, not reference counts.
                IList<User> RefCountLst = PersistenceManager.getInstance().RetrieveAll<User>("LastName", true);

                outputLst = new List<UserDTO>();
                foreach (User item in RefCountLst)
                {
                    outputLst.Add(UserConverter.convertForListing(item, langId));
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetUserList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public UserDetailDTO GetUserDetail(long userId)
        {
            UserDetailDTO outputDTO = null;
            try
            {
                IList<User> userList = PersistenceManager.getInstance().RetrieveEquals<User>("Id", userId, null, true);

                // Only a lookup that yields exactly one user is converted. No match, or more than
                // one, returns null.
                if (userList.Count == 1)
                {
                    outputDTO = UserConverter.convert(userList[0]);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetUserList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputDTO;
        }

        public IList<UserRefDTO> GetUserListForReference()
        {
            IList<UserRefDTO> outputLst = null;
            try
            {
                // Returns active users sorted by LastName, converted into the mapping form that
                // SaveTask turns back into a user with convertFromMapping.
                IList<User> resultList = PersistenceManager.getInstance().RetrieveEquals<User>("IsActive", true, "LastName", true);

                outputLst = new List<UserRefDTO>();
                foreach (User item in resultList)
                {
                    outputLst.Add(UserConverter.convertForMapping(item));
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetUserListForReference", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public bool SaveUser(UserDetailDTO userDto)
        {
            try
            {
                // Converts the DTO into a User and saves it, saving a supplied address first.
                // Unlike contacts, the user itself gets no creation or modification stamps here.
                User user = UserConverter.convert(userDto);

                if (userDto.Address != null)
                {
                    user.Address = AddressConverter.convertDTO2Entity(userDto.Address);
                    // Same -1 rule as for contact addresses: a new address gets a creation time,
                    // while an existing one has its id copied back from the DTO so Save targets
                    // the stored row.
                    if (userDto.Address.AddressId == -1)
                    {
                        // Null user because while entering the address user is still not created
                        user.Address.CreatedBy = null;
                        user.Address.CreatedOn = DateTime.UtcNow.Ticks;
                    }
                    else
                    {
                        user.Address.AddressId = userDto.Address.AddressId;
                    }

                    // Both the creator and the last modifier of a user's address are left null, on
                    // updates as well as inserts. These audit fields therefore never name a user
                    // for user addresses.
                    user.Address.LastModifiedBy = null;
                    user.Address.LastModifiedOn = DateTime.UtcNow.Ticks;

                    // Create new entry for the address
                    PersistenceManager.getInstance().Save<Address>(user.Address);
                }

                // The user is saved after its address, so it refers to an address already passed
                // to Save. Whether this inserts or updates is left to the persistence layer and
                // the converted Id.
                PersistenceManager.getInstance().Save<User>(user);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveUser", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return true;
        }

        public bool DeleteUser(UserDetailDTO userDto)
        {
            try
            {
                // Removes a user permanently rather than through IsActive. The user is deleted
                // first and its stored address afterwards.
                User user = UserConverter.convert(userDto);
                Address address = user.Address;
                // The converted address is held in a local variable and detached from the user
                // entity. Deleting the user therefore does not involve it, and it is deleted in
                // its own step below.
                user.Address = null;
                // Delete the user first, as its row refers to the address
                PersistenceManager.getInstance().Delete<User>(user);
                // Then the stored address: the converter leaves its id out, and -1 means none is stored
                if (address != null && userDto.Address.AddressId != -1)
                {
                    // The DTO's AddressId is copied onto the held address before Delete so that
                    // the call targets the stored row.
                    address.AddressId = userDto.Address.AddressId;
                    PersistenceManager.getInstance().Delete<Address>(address);
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("DeleteUser", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return true;

        }

        public void DisableUser(long userId, UserDetailDTO loggedInUser)
        {
            try
            {
                IList<User> userList = PersistenceManager.getInstance().RetrieveEquals<User>("Id", loggedInUser.Id, null, true);
                // Only a caller whose stored role level is at least AdminUserLevel can deactivate
                // a user. For anyone else, or when the caller is not found exactly once, nothing
                // happens and no fault is raised. Login refuses users whose IsActive is false, so
                // this blocks further logins.
                if (userList.Count == 1 && userList[0].UserRole.Level >= Constants.AdminUserLevel)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("UPDATE User SET IsActive = '{0}' WHERE Id={1}", 0, userId);

                    PersistenceManager.getInstance().ExecuteSQL(sb.ToString());
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("DisableUser", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public IList<UserRole> GetUserRoleList()
        {
            IList<UserRole> outputLst = null;
            try
            {
                outputLst = PersistenceManager.getInstance().RetrieveAll<UserRole>(null, true);

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetUserRoleList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            // ToList copies the result into a new List<UserRole> before returning it.
            return outputLst.ToList<UserRole>();

        }

        public void ChangePassword(long userId, string oldPassword, string newPassword)
        {
            // Changes a password after checking the current one. This first lookup sits outside
            // any try block, so a database error here reaches the caller as is, not as a
            // CalendarServiceFault.
            IList<User> resultList = PersistenceManager.getInstance().RetrieveEquals<User>("Id", userId, null, true);
            // A user id that matches no row, or more than one, falls through to the plain return
            // without changing anything or raising a fault.
            if (resultList != null && resultList.Count == 1)
            {
                User user = resultList[0];
                // String.Compare with two arguments is case-sensitive and culture-aware, and zero
                // means equal. The stored Password value is compared directly with what the caller
                // sent, so both must be in the same form.
                if (String.Compare(user.Password, oldPassword) == 0)
                {
                    try
                    {
                        StringBuilder sb = new StringBuilder();
                        // The new password is escaped like other free text before it is placed in
                        // the UPDATE on the User table.
                        sb.AppendFormat("UPDATE User SET Password = '{0}' WHERE Id={1}", escapeSqlValue(newPassword), user.Id);

                        PersistenceManager.getInstance().ExecuteSQL(sb.ToString());
                    }
                    catch (Exception ex)
                    {
                        log.Error("Exception", ex);

                        CalendarServiceFault fault = new CalendarServiceFault("ChangePassword", "DB Failure", -1, ex);
                        FaultReason faultReason = new FaultReason("Service Operation failed.");
                        throw new FaultException<CalendarServiceFault>(fault, faultReason);
                    }

                }
                else
                {
                    log.Error("Change password called with wrong current password.");

                    // A mismatch raises a fault labelled "Wrong Password" with no inner exception.
                    // It is thrown outside the inner try, so it is not rewrapped as a DB Failure.
                    CalendarServiceFault fault = new CalendarServiceFault("ChangePassword", "Wrong Password", -1, null);
                    FaultReason faultReason = new FaultReason("Service Operation failed.");
                    throw new FaultException<CalendarServiceFault>(fault, faultReason);
                }
            }

            // Reached on success and on an unknown user alike, so a caller cannot tell those two
            // cases apart from the return.
            return;
        }

        /// <summary>
        /// Checks a user name and password and returns the user's detail DTO, or null when the
        /// check fails. Only database errors produce a fault.
        /// </summary>
        public UserDetailDTO Login(string userName, string password)
        {
            try
            {
                // We got to compare case insensitive while login
                IList<User> users = PersistenceManager.getInstance().RetrieveEqualsIgnoreCase<User>("UserName", userName);

                // Only the first row of the case-insensitive name match is checked. It needs the
                // exact password (a case-sensitive compare), IsActive true and a role level of at
                // least NormalUserLevel. Example: a login as "ADMIN" finds a stored "admin", but a
                // password that differs only in case fails and null is returned.
                if (users.Count > 0 && (String.Compare(password, users[0].Password) == 0)
                    && users[0].IsActive == true
                    && users[0].UserRole.Level >= Constants.NormalUserLevel)
                {

                    return UserConverter.convert(users[0]);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("Login", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }


            // Every failed check ends here with null, so a wrong password, an inactive account and
            // too low a role level look the same to the client.
            return null;
        }

        #endregion
            
        #region Notes template

        public void SaveNotesTemplate(IList<NotesTemplate> templateLst)
        {
            try
            {
                // Saves the templates in order, one Save call each. The first failure stops the
                // loop and raises the fault.
                foreach (NotesTemplate item in templateLst)
                {
                    PersistenceManager.getInstance().Save(item);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveNotesTemplate", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public IList<NotesTemplate> GetNotesTemplate(string entityType)
        {
            IList<NotesTemplate> outputLst = null;
            try
            {
                // Returns the templates whose EntityType matches the argument ignoring case. For
                // example, "contact" and "Contact" select the same templates.
                outputLst = PersistenceManager.getInstance().RetrieveEqualsIgnoreCase<NotesTemplate>("EntityType", entityType);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetNotesTemplate", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        #endregion
   	
        #region Item Management

        public IList<ItemType> GetItemTypeList()
        {
            IList<ItemType> outputLst = null;
            try
            {
                // Returns all item types, unfiltered and unconverted.
                outputLst = PersistenceManager.getInstance().RetrieveAll<ItemType>(null, true);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetItemTypeList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public IList<TaxCode> GetTaxCodeList(long lngCountryCode)
        {
            // Returns the active tax codes that apply to a country, with group rates summed and
            // CanDelete set. The result starts as an empty list, but an unknown country returns
            // null instead.
            IList<TaxCode> taxCodeList = new List<TaxCode>();
            try
            {
                // Usage is collected from three places: active items by TaxCode, active
                // transactions by AdditionalTaxCode, and active transaction categories by
                // InternalTaxCode.
                Dictionary<long, int> refCount = new Dictionary<long, int>();
                IList<RefCount> RefCountLst = PersistenceManager.getInstance().ExecuteQueryRefCount(
                    "SELECT TaxCode AS Id, count(*)  AS Count FROM Item WHERE IsActive='1' GROUP BY TaxCode"
                    );

                foreach (RefCount refCountItem in RefCountLst)
                {
                    refCount[refCountItem.Id] = refCountItem.Count;
                }

                // A count from a later query overwrites an earlier count for the same id instead
                // of adding to it. Each returned count is at least 1, because each row comes from
                // a GROUP BY over existing rows, so only presence matters. A code used 3 times by
                // items and twice by transactions ends at 2 and is still undeletable.
                RefCountLst = PersistenceManager.getInstance().ExecuteQueryRefCount(
                    "SELECT AdditionalTaxCode AS Id, count(*)  AS Count FROM T_Transaction WHERE IsActive='1' GROUP BY AdditionalTaxCode"
                    );

                foreach (RefCount refCountItem in RefCountLst)
                {
                    refCount[refCountItem.Id] = refCountItem.Count;
                }

                RefCountLst = PersistenceManager.getInstance().ExecuteQueryRefCount(
                    "SELECT InternalTaxCode AS Id, count(*)  AS Count FROM TransactionCategory WHERE IsActive='1' GROUP BY InternalTaxCode"
                    );

                foreach (RefCount refCountItem in RefCountLst)
                {
                    refCount[refCountItem.Id] = refCountItem.Count;
                }

                IList<TaxCode> taxCodes = PersistenceManager.getInstance().RetrieveEquals<TaxCode>("IsActive", true, null, true);


                // The country lookup comes after all the counting. A country id that matches no
                // row, or several, returns null from inside the try block, so the three count
                // queries and the tax code load have already run.
                IList<Country> countries = PersistenceManager.getInstance().RetrieveEquals<Country>("CountryId", lngCountryCode, null, true);
                Country objCountry = null;
               if (countries != null && countries.Count == 1)
                {
                    objCountry = countries[0];
                }
                else return null;

                if (taxCodes != null)
                {
                    foreach (TaxCode objTaxCode in taxCodes)
                    {
                        // A tax code with no country applies everywhere and is included for any
                        // requested country. Otherwise its country id must equal the requested
                        // one.
                        if (objTaxCode.Country ==  null || objTaxCode.Country.CountryId == objCountry.CountryId)
                        {
                            // For a group tax, the rate shown is the sum of its members' rates,
                            // recomputed on each read because SaveTaxCodeList stores group rates
                            // as 0. Example: members at 5 and 2.5 give a group rate of 7.5. A code
                            // with an empty GroupTax collection has it replaced by null.
                            if (objTaxCode.GroupTax != null && objTaxCode.GroupTax.Count > 0)
                            {
                                objTaxCode.TaxRate = 0;
                                foreach (TaxCode taxCode in objTaxCode.GroupTax)
                                {
                                    objTaxCode.TaxRate += taxCode.TaxRate;
                                }
                            }
                            else  objTaxCode.GroupTax = null;

                            // Same CanDelete rule as the other lists, using the merged counts
                            // keyed by TaxCodeId.
                            objTaxCode.CanDelete = true;
                            if (refCount.ContainsKey(objTaxCode.TaxCodeId) && refCount[objTaxCode.TaxCodeId] > 0)
                            {
                                objTaxCode.CanDelete = false;
                            }
                            taxCodeList.Add(objTaxCode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetTaxCodeList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return taxCodeList;
        }

        public void SaveTaxCodeList(IList<TaxCode> taxCodeList)
        {
            try
            {
                // Saves tax codes, storing group taxes with a zero rate and skipping codes marked
                // as used in a group tax. Null entries are passed over by both checks.
                foreach (TaxCode taxList in taxCodeList)
                {
                    // zero out the tax rate if group tax
                    if (taxList != null && taxList.GroupTax != null && taxList.GroupTax.Count > 0)
                    {
                        // The zero written here is why GetTaxCodeList rebuilds a group's rate from
                        // its members instead of reading the stored one.
                        taxList.TaxRate = 0;
                    }

                    // check if you need to update in db. if not used in group tax then only save it
                    if (taxList != null && ! taxList.IsUsedInGroupTax)
                        PersistenceManager.getInstance().Save(taxList);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveTaxCodeList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public IList<DiscountCode> GetDiscountCodeList()
        {
            IList<DiscountCode> outputLst = new List<DiscountCode>();

            try
            {
                Dictionary<long, int> refCount = new Dictionary<long, int>();
                // Reference counts for discount codes come from active items only.
                IList<RefCount> RefCountLst = PersistenceManager.getInstance().ExecuteQueryRefCount(
                    "SELECT DiscountCode AS Id, count(*)  AS Count FROM Item WHERE IsActive='1' GROUP BY DiscountCode"
                    );

                foreach (RefCount refCountItem in RefCountLst)
                {
                    refCount[refCountItem.Id] = refCountItem.Count;
                }

                // Active discount codes are flagged with the same CanDelete rule. For example, a
                // count row (11, 4) makes DiscountCodeId 11 undeletable.
                outputLst = PersistenceManager.getInstance().RetrieveEquals<DiscountCode>("IsActive", true, null, true);
                foreach (DiscountCode item in outputLst)
                {
                    item.CanDelete = true;
                    if (refCount.ContainsKey(item.DiscountCodeId) && refCount[item.DiscountCodeId] > 0)
                    {
                        item.CanDelete = false;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetDiscountCodeList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public void SaveDiscountCodeList(IList<DiscountCode> discountList)
        {
            try
            {
                // One Save per discount code in order, stopping at the first failure.
                foreach (DiscountCode item in discountList)
                {
                    PersistenceManager.getInstance().Save(item);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveDiscountCodeList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public IList<ItemDTO> GetItemList()
        {
            IList<ItemDTO> outputLst = new List<ItemDTO>();

            try
            {
                AbstractCriterion criterion = PersistenceManager.BuildEqCriteria("IsActive", true);
                
                // Loads active items only, sorted first by ItemType and then by Name, and converts
                // each to the detail DTO form that GetItem also returns.
                IList<Item> itemList = PersistenceManager.getInstance().RetrieveAllMultipleSort<Item>(
                        criterion, new string[] { "ItemType", "Name"}, new bool[] {true, true }
                    );

                foreach (Item item in itemList)
                {
                    outputLst.Add(ItemConverter.convertToDetailDTO(item));
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetItemList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public void SaveItemList(IList<ItemDTO> itemList)
        {
            try
            {
                foreach (ItemDTO item in itemList)
                {
                    // Each DTO is converted and saved in turn. Unlike SaveItem, this method does
                    // not write the stock level even when a DTO reports StockUpdated.
                    Item dbItem = ItemConverter.convert(item);
                    PersistenceManager.getInstance().Save(dbItem);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SavetItemList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public void SaveItem(ItemDTO item)
        {
            try
            {
                // Saves one item and, when the DTO says its stock was edited, overwrites
                // CurrentStock with the DTO's value.
                Item dbItem = ItemConverter.convert(item);
                PersistenceManager.getInstance().Save(dbItem);

                if (item.StockUpdated)
                {
                    // The id comes from dbItem after Save rather than from the DTO. The stock is
                    // set to an absolute value through the two-argument UpdateItemStock, not
                    // adjusted by a difference.
                    UpdateItemStock(dbItem.Id, item.CurrentStock);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveItem", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public ItemDTO GetItem(long Id)
        {
            ItemDTO outputDTO = null;
            try
            {
                // The first item matching the Id is returned as a detail DTO; when none matches,
                // the result is null.
                IList<Item> resultList = PersistenceManager.getInstance().RetrieveEquals<Item>("Id", Id, null, true);
                if (resultList.Count > 0)
                {
                    outputDTO = ItemConverter.convertToDetailDTO(resultList[0]);

                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetItem", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputDTO;
        }

        #endregion

        #region Transaction Management

        public IList<TransactionType> GetTransactionTypeList()
        {
            IList<TransactionType> outputLst = null;
            try
            {
                // Returns all transaction types, unfiltered and unconverted.
                outputLst = PersistenceManager.getInstance().RetrieveAll<TransactionType>(null, true);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetTransactionTypeList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public IList<TransactionCategory> GetTransactionCategoryList()
        {
            IList<TransactionCategory> outputLst = null;
            try
            {
                Dictionary<long, int> refCount = new Dictionary<long, int>();
                // Categories are counted against the active rows of T_Transaction, the table that
                // also supplies the additional-tax-code counts in GetTaxCodeList.
                IList<RefCount> RefCountLst = PersistenceManager.getInstance().ExecuteQueryRefCount(
                    "SELECT TransactionCategory AS Id, count(*)  AS Count FROM T_Transaction WHERE IsActive='1' GROUP BY TransactionCategory"
                    );

                foreach (RefCount refCountItem in RefCountLst)
                {
                    refCount[refCountItem.Id] = refCountItem.Count;
                }

                outputLst = PersistenceManager.getInstance().RetrieveEquals<TransactionCategory>("IsActive", true, null, true);
                foreach (TransactionCategory item in outputLst)
                {
                    item.CanDelete = true;
                    if (refCount.ContainsKey(item.TransactionCategoryId) && refCount[item.TransactionCategoryId] > 0)
                    {
                        item.CanDelete = false;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetTransactionCategoryList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public IList<PaymentMethod> GetPaymentMethodList()
        {
            IList<PaymentMethod> outputLst = null;
            try
            {
                Dictionary<long, int> refCount = new Dictionary<long, int>();
                // Payment methods are counted over every PaymentDetail row, with no IsActive
                // condition. A reference in any payment detail keeps a method undeletable.
                IList<RefCount> RefCountLst = PersistenceManager.getInstance().ExecuteQueryRefCount(
                    "SELECT PaymentMethod AS Id, count(*)  AS Count FROM PaymentDetail GROUP BY PaymentMethod"
                    );

                foreach (RefCount refCountItem in RefCountLst)
                {
                    refCount[refCountItem.Id] = refCountItem.Count;
                }

                // Active methods are sorted by PaymentName, then flagged with the usual CanDelete
                // rule keyed by PaymentMethodId.
                outputLst = PersistenceManager.getInstance().RetrieveEquals<PaymentMethod>("IsActive", true, "PaymentName", true);
                foreach (PaymentMethod item in outputLst)
                {
                    item.CanDelete = true;
                    if (refCount.ContainsKey(item.PaymentMethodId) && refCount[item.PaymentMethodId] > 0)
                    {
                        item.CanDelete = false;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetPaymentMethodList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public void SavePaymentMethodList(IList<PaymentMethod> paymentMethodList)
        {
            try
            {
                // One Save per payment method in order, stopping at the first failure.
                foreach (PaymentMethod item in paymentMethodList)
                {
                    PersistenceManager.getInstance().Save(item);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SavePaymentMethodList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public IList<TransactionDTO> GetTransactionList(UserDetailDTO loggedInUser, TransactionFilter filter, int langId)
        {
            IList<TransactionDTO> outputLst = new List<TransactionDTO>();
            try
            {
                // The client sends only a contact reference. It is resolved to the stored Contact
                // and set as contactFilter when exactly one matches; otherwise contactFilter keeps
                // what the caller sent.
                if (filter.ContactRef != null)
                {
                    IList<Contact> contactList = PersistenceManager.getInstance().RetrieveEquals<Contact>("Id", filter.ContactRef.Id, null, true);
                    if (contactList != null && contactList.Count == 1)
                    {
                        filter.contactFilter = contactList[0];
                    }
                }

                // If we are using different users with different rights. We need to filter for this session
                IList<User> userList = PersistenceManager.getInstance().RetrieveEquals<User>("Id", loggedInUser.Id, null, true);
                // When the caller does not resolve to exactly one user, no transactions are loaded
                // and the empty list is returned.
                if (userList != null && userList.Count == 1)
                {
                    IList<Transaction> resultList = null;
                    User user = userList[0];
                    // Same narrowing as GetTaskList: a caller at or below NormalUserLevel is put
                    // into userFilter, which the criteria builder receives, while higher levels
                    // keep the caller's value.
                    if (user.UserRole.Level <= Constants.NormalUserLevel)
                    {
                        filter.userFilter = user;
                    }

                    AbstractCriterion criterion = ListingFilterHelper.getCriteriaForTransaction(filter);
                    // The sort slot is null here, where the task and appointment listings pass
                    // DueDateTime.
                    resultList = PersistenceManager.getInstance().Retrieve<Transaction>(criterion, null, true);

                    foreach (Transaction result in resultList)
                    {
                        outputLst.Add(TransactionConverter.convert(result, langId));
                    }
                }

                return outputLst;
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetTransactionList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public TransactionDetailDTO GetTransactionDetail(Guid Id, UserDetailDTO userDTO, int langId)
        {
            try
            {
                // Finds a transaction by its Guid and converts the first match with the language
                // id. The user argument is not used, and no match returns null.
                IList<Transaction> transactionList = PersistenceManager.getInstance().RetrieveEquals<Transaction>("Id", Id, null, true);
                if (transactionList.Count > 0)
                {
                    return TransactionConverter.convertToDetailDTO(transactionList[0], langId);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetTransactionDetail", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return null;
        }

        /// <summary>
        /// Saves a transaction and returns it as a detail DTO. The steps run in a fixed order:
        /// receipt number, audit stamps, save, stock update, conversion.
        /// </summary>
        public TransactionDetailDTO SaveTransaction(TransactionDetailDTO transactionDTO, UserDetailDTO userDTO, int langId)
        {
            TransactionDetailDTO outputDto = null;
            try
            {
                Transaction transaction = TransactionConverter.convert(transactionDTO);
                User loggedInUser = UserConverter.convert(userDTO);

                // Transactions use Guid.Empty instead of -1 to mark a record that is not yet
                // stored.
                if (Guid.Empty == transactionDTO.Id)
                {
                    transaction.CreatedBy = loggedInUser;
                    transaction.CreatedOn = DateTime.UtcNow.Ticks;
                    transaction.IsActive = true;

                    // Get the receipt number only if its a new transaction and if no
                    // receipt number is provided
                    if (transaction.ReceiptNo == 0 || transaction.ReceiptNo == -1)
                        transaction.ReceiptNo = getReceiptNumber(transactionDTO.TransactionType.TransactionTypeId, transactionDTO.TransactionCategory.TransactionCategoryId);
                }
                // Even if a old transaction is being changed, if its category is changed, then
                // it will be reassigned with new receipt number.
                else if (transactionDTO.PreviousCategoryId != transactionDTO.TransactionCategory.TransactionCategoryId)
                {
                    // Example: a stored transaction whose PreviousCategoryId is 2 and whose
                    // category is now 5 gets the next receipt number for its type and category 5,
                    // replacing the number it had.
                    transaction.ReceiptNo = getReceiptNumber(transactionDTO.TransactionType.TransactionTypeId, transactionDTO.TransactionCategory.TransactionCategoryId);
                }

                transaction.LastModifiedBy = loggedInUser;
                transaction.LastModifiedOn = DateTime.UtcNow.Ticks;

                // The save comes before the stock update, so a failure in saving leaves stock
                // untouched. A failure in the stock update arrives after the Save call has already
                // returned.
                PersistenceManager.getInstance().Save<Transaction>(transaction);

                // Only for transaction category that is defined as relevant to balance sheet
                // that we need to keep track of stock
                if (transactionDTO.TransactionCategory.IsBalanceSheetRelevant)
                {
                    // Stock is adjusted from the DTO's line items. It uses the change from each
                    // line's OriginalQuantity to its Quantity, and the transaction type decides
                    // the sign.
                    UpdateItemStock(transactionDTO.LineItems, transactionDTO.TransactionType);
                }

                // The returned DTO is built from the entity just saved, so the client sees the
                // values set here, such as the receipt number and the stamps.
                outputDto = TransactionConverter.convertToDetailDTO(transaction, langId);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveTransaction", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputDto;
        }

        /// <summary>
        /// Builds a criteria map keyed by the property paths of the type id and the category id,
        /// and asks GetNextSequence for the next ReceiptNo under those criteria. Receipt numbers
        /// are therefore drawn per pair of type and category. There is no try block here; errors
        /// surface through SaveTransaction's fault.
        /// </summary>
        private static long getReceiptNumber(long transactionTypeId, long transactionCategoryId)
        {
            IDictionary criteria = new Dictionary<string, object>();
            criteria["TransactionType.TransactionTypeId"] = transactionTypeId;
            criteria["TransactionCategory.TransactionCategoryId"] = transactionCategoryId;

            return PersistenceManager.getInstance().GetNextSequence<Transaction>("ReceiptNo", criteria);
        }

        private void UpdateItemStock(IList<LineItemDTO> lineItems, TransactionType type)
        {
            // Income transactions remove stock and all other types add it. The sign is -1 when the
            // type name equals Constants.income ignoring case, and 1 otherwise.
            int multiplier = 1;
            if (String.Compare(type.TypeName, Constants.income, true) == 0)
            {
                multiplier = -1;
            }

            StringBuilder sb = new StringBuilder();
            double diff = 0;

            foreach (LineItemDTO item in lineItems)
            {
                // Line items whose item does not track inventory are skipped.
                if (item.Item.TrackInventory)
                {
                    // Worked case: an income line edited from 2 to 5 units gives (5 - 2) × -1 =
                    // -3, lowering stock by 3. The same change on a non-income type gives +3.
                    diff = (item.Quantity - item.OriginalQuantity) * multiplier;

                    // The builder is cleared and reused, so each tracked line runs its own UPDATE
                    // relative to the stored CurrentStock rather than to a value read here.
                    sb.Clear();
                    sb.AppendFormat("UPDATE Item SET CurrentStock=CurrentStock + '{0}' WHERE Id={1}", diff, item.Item.Id);
                    PersistenceManager.getInstance().ExecuteSQL(sb.ToString());
                }
            }
        }

        private void UpdateItemStock(long itemId, double stock)
        {
            StringBuilder sb = new StringBuilder();

            // Sets CurrentStock to an absolute value, in contrast to the overload above, which
            // adds a difference.
            sb.AppendFormat("UPDATE Item SET CurrentStock='{0}' WHERE Id={1}", stock, itemId);
            PersistenceManager.getInstance().ExecuteSQL(sb.ToString());
        }

        // Delete is actually only to mark the Transaction as invalid
        public bool DeleteTransaction(TransactionDetailDTO transactionDTO, UserDetailDTO user)
        {
            try
            {
                // Loads both the caller and the transaction. The change happens only when each is
                // found exactly once, and the method returns true in every case without a fault,
                // including when nothing changed.
                IList<User> userList = PersistenceManager.getInstance().RetrieveEquals<User>("Id", user.Id, null, true);
                IList<Transaction> resultList = PersistenceManager.getInstance().RetrieveEquals<Transaction>("Id", transactionDTO.Id, null, true);

                if (resultList.Count == 1 && userList.Count == 1)
                {
                    // Deactivation is allowed when the transaction has no recorded creator, when
                    // the caller created it, or when the caller's role level is at least
                    // PowerUserLevel.
                    if (resultList[0].CreatedBy == null || resultList[0].CreatedBy.Id == user.Id || userList[0].UserRole.Level >= Constants.PowerUserLevel)
                    {
                        // Deactivation goes through the entity and Save rather than raw SQL, with
                        // the stored caller entity as LastModifiedBy. PurgeTransactions and
                        // SetActive later act only on transactions left in this inactive state.
                        resultList[0].IsActive = false;
                        resultList[0].LastModifiedBy = userList[0];
                        resultList[0].LastModifiedOn = DateTime.UtcNow.Ticks;
                        PersistenceManager.getInstance().Save<Transaction>(resultList[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("DeleteTransaction", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return true;
        }

        public void SaveTransactionTypeList(IList<TransactionType> typeLst)
        {
            try
            {
                // One Save per transaction type in order, stopping at the first failure.
                foreach (TransactionType item in typeLst)
                {
                    PersistenceManager.getInstance().Save(item);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveTransactionTypeList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public void SaveTransactionCategoryList(IList<TransactionCategory> catLst)
        {
            try
            {
                // One Save per transaction category in order, stopping at the first failure.
                foreach (TransactionCategory item in catLst)
                {
                    PersistenceManager.getInstance().Save(item);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveTransactionCategoryList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public TransactionSettings GetTransactionSettings()
        {
            try
            {
                // Settings are treated as a single record: the first row returned is used, and an
                // empty table gives null.
                IList<TransactionSettings> settingsList = PersistenceManager.getInstance().RetrieveAll<TransactionSettings>(null, true);
                if (settingsList.Count > 0)
                {
                    return settingsList[0];
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetTransactionSettings", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return null;
        }

        public void SaveTransactionSettings(TransactionSettings setting)
        {
            try
            {
                // Saves the object passed in directly, with no conversion and no stamps.
                PersistenceManager.getInstance().Save<TransactionSettings>(setting);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveTransactionSettings", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public IList<AdditionalChargesLabel> GetAdditionalCharges()
        {
            try
            {
                Dictionary<long, int> refCount = new Dictionary<long, int>();
                // A label can be referenced from either of two columns of T_Transaction, so both
                // are counted into the same map. Here IsActive is compared with the number 1
                // rather than the string '1' used elsewhere.
                IList<RefCount> RefCountLst = PersistenceManager.getInstance().ExecuteQueryRefCount(
                    "SELECT AdditionalChargesLabel1 AS Id, count(*)  AS Count FROM T_Transaction WHERE IsActive=1 GROUP BY AdditionalChargesLabel1"
                    );

                foreach (RefCount refCountItem in RefCountLst)
                {
                    refCount[refCountItem.Id] = refCountItem.Count;
                }

                RefCountLst = PersistenceManager.getInstance().ExecuteQueryRefCount(
                    "SELECT AdditionalChargesLabel2 AS Id, count(*)  AS Count FROM T_Transaction WHERE IsActive=1 GROUP BY AdditionalChargesLabel2"
                    );

                foreach (RefCount refCountItem in RefCountLst)
                {
                    refCount[refCountItem.Id] = refCountItem.Count;
                }

                IList<AdditionalChargesLabel> settingsList = PersistenceManager.getInstance().RetrieveEquals<AdditionalChargesLabel>("IsActive", true, null, true);
                // Each active label is flagged by its AdditionalChargesId, and an id counted in
                // either column is undeletable. When no label is active, the method returns null
                // rather than an empty list.
                if (settingsList.Count > 0)
                {
                    foreach (AdditionalChargesLabel item in settingsList)
                    {
                        item.CanDelete = true;
                        if (refCount.ContainsKey(item.AdditionalChargesId) && refCount[item.AdditionalChargesId] > 0)
                        {
                            item.CanDelete = false;
                        }
                    }

                    return settingsList;
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetAdditionalCharges", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return null;
        }

        public void SaveAdditionalChargesLabel(IList<AdditionalChargesLabel> additionalChargeList)
        {
            try
            {
                // One Save per label in order, stopping at the first failure.
                foreach (AdditionalChargesLabel item in additionalChargeList)
                {
                    PersistenceManager.getInstance().Save<AdditionalChargesLabel>(item);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveAdditionalChargesLabel", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }
        public void SaveUnitOfMeasure(IList<UnitOfMeasure> unitList)
        {
            try
            {
                // One Save per unit of measure in order, stopping at the first failure.
                foreach (UnitOfMeasure item in unitList)
                {
                    PersistenceManager.getInstance().Save<UnitOfMeasure>(item);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveUnitOfMeasure", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public IList<UnitOfMeasure> GetUnitOfMeasureList()
        {
            try
            {
                Dictionary<long, int> refCount = new Dictionary<long, int>();
                // Units are counted over every Item row, active or not. A unit used only by
                // inactive items still cannot be deleted.
                IList<RefCount> RefCountLst = PersistenceManager.getInstance().ExecuteQueryRefCount(
                    "SELECT UnitOfMeasure AS Id, count(*)  AS Count FROM Item GROUP BY UnitOfMeasure"
                    );

                foreach (RefCount refCountItem in RefCountLst)
                {
                    refCount[refCountItem.Id] = refCountItem.Count;
                }

 
                IList<UnitOfMeasure> unitList = PersistenceManager.getInstance().RetrieveEquals<UnitOfMeasure>("IsActive", true, null, true);
                // As with additional charges, an empty result returns null rather than an empty
                // list.
                if (unitList.Count > 0)
                {
                    foreach (UnitOfMeasure item in unitList)
                    {
                        item.CanDelete = true;
                        if (refCount.ContainsKey(item.UnitOfMeasureId) && refCount[item.UnitOfMeasureId] > 0)
                        {
                            item.CanDelete = false;
                        }
                    }
                    return unitList;
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetUnitOfMeasureList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return null;
        }

        public void UpdateGoogleTxnId(Guid TxnId, string googleTxnId)
        {
            try
            {
                // Stores an external id on a transaction by loading the entity, setting the field
                // and saving it. An id that matches no row, or several, changes nothing.
                IList<Transaction> txnList = PersistenceManager.getInstance().RetrieveEquals<Transaction>("Id", TxnId, null, true);
                if (txnList.Count == 1)
                {
                    txnList[0].GoogleTxnId = googleTxnId;
                    PersistenceManager.getInstance().Save<Transaction>(txnList[0]);
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("UpdateGoogleTxnId", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public void PurgeTransactions(IList<Guid> transactionPergeList)
        {
            try
            {
                // Permanently deletes the listed transactions that are already inactive; active
                // ones in the list are left alone. The count check skips the query for an empty
                // list, so no empty IN clause is built.
                if (transactionPergeList.Count > 0)
                {
                    // The criteria are Id IN (the list) AND IsActive = false, combined with the
                    // persistence layer's builders.
                    AbstractCriterion criterion =
                            PersistenceManager.BuildAndCriteria(PersistenceManager.BuildInCriteria("Id", transactionPergeList.ToArray())
                                                              , PersistenceManager.BuildEqCriteria("IsActive", false));

                    IList<Transaction> results = PersistenceManager.getInstance().Retrieve<Transaction>(criterion, null, true);
                    foreach (Transaction txn in results)
                    {
                        // The loop checks IsActive again on each loaded entity, the same condition
                        // the criteria already applied.
                        if (txn.IsActive == false)
                        {
                            PersistenceManager.getInstance().Delete<Transaction>(txn);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("PurgeTransactions", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public void SetActive(IList<Guid> transactionList)
        {
            try
            {
                // Reverses DeleteTransaction's soft delete for the listed transactions that are
                // currently inactive, using the same selection as PurgeTransactions.
                if (transactionList.Count > 0)
                {
                    AbstractCriterion criterion =
                            PersistenceManager.BuildAndCriteria(PersistenceManager.BuildInCriteria("Id", transactionList.ToArray())
                                                              , PersistenceManager.BuildEqCriteria("IsActive", false));

                    IList<Transaction> results = PersistenceManager.getInstance().Retrieve<Transaction>(criterion, null, true);
                    foreach (Transaction txn in results)
                    {
                        if (txn.IsActive == false)
                        {
                            // Only IsActive changes; the modification stamps keep the values left
                            // by the earlier deactivation.
                            txn.IsActive = true;
                            PersistenceManager.getInstance().Save<Transaction>(txn);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SetActive", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        #endregion

        #region Bank Account Management

        public IList<BankAccountDTO> GetBankAccountsList()
        {
            IList<BankAccountDTO> bankActLst = new List<BankAccountDTO>();

            try
            {
                // Loads active bank accounts only and converts each one to a DTO.
                IList<BankAccount> resultLst = PersistenceManager.getInstance().RetrieveEquals<BankAccount>("IsActive", true, null, true);
                foreach (BankAccount item in resultLst)
                {
                    bankActLst.Add(BankAccountConverter.convert(item));
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetBankAccountsList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return bankActLst;
        }

        public void SaveBankAccountList(IList<BankAccountDTO> accountLst, UserDetailDTO userDTO)
        {
            try
            {
                // The caller is loaded once for use as LastModifiedBy. userList[0] is indexed
                // without a count check, so an unknown caller makes the first update throw and
                // raises the fault.
                IList<User> userList = PersistenceManager.getInstance().RetrieveEquals<User>("Id", userDTO.Id, null, true);

                foreach (BankAccountDTO accountDTO in accountLst)
                {
                    // A positive Id means a stored account that is updated field by field. An Id
                    // of 0 or below means a new account, which is converted and saved without the
                    // modification stamps that updates get.
                    if (accountDTO.Id > 0)
                    {
                        IList<BankAccount> bankAccLst = PersistenceManager.getInstance().RetrieveEquals<BankAccount>("Id", accountDTO.Id, null, true);
                        // The stored entity is changed in place, so fields not copied here keep
                        // their stored values. IsActive comes from the DTO, which is how an
                        // account is deactivated.
                        bankAccLst[0].IsActive = accountDTO.IsActive;
                        bankAccLst[0].AccountNumber = accountDTO.AccountNumber;
                        bankAccLst[0].BankAccountType = accountDTO.BankAccountType;
                        bankAccLst[0].BankAddress = accountDTO.BankAddress;
                        bankAccLst[0].BankName = accountDTO.BankName;
                        bankAccLst[0].IFSCCode = accountDTO.IFSCCode;
                        bankAccLst[0].SWIFTCode = accountDTO.SWIFTCode;
                        bankAccLst[0].LastModifiedOn = DateTime.UtcNow.Ticks;
                        bankAccLst[0].LastModifiedBy = userList[0];
                        PersistenceManager.getInstance().Save<BankAccount>(bankAccLst[0]);
                    }
                    else
                    {
                        BankAccount account = BankAccountConverter.convert(accountDTO);
                        PersistenceManager.getInstance().Save<BankAccount>(account);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveBankAccountList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public void SaveBankRecord(long BankAccountId, BankRecords record, UserDetailDTO userDTO)
        {
            try
            {
                User loggedInUser = UserConverter.convert(userDTO);
                // Appends a bank record to an account and saves the account. Nothing happens when
                // the account id does not match exactly one row.
                IList<BankAccount> resultList = PersistenceManager.getInstance().RetrieveEquals<BankAccount>("Id", BankAccountId, null, true);     

                if (resultList.Count == 1)
                {
                    // The record's Id is set to the account id before the record is added, and the
                    // record receives creation stamps and IsActive true.
                    record.Id = BankAccountId;
                    record.CreatedBy = loggedInUser;
                    record.CreatedOn = DateTime.UtcNow.Ticks;
                    record.IsActive = true;
                    // The record is only added to the account's BankRecords collection. The Save
                    // below, on the account, is the only save call in the method.
                    resultList[0].BankRecords.Add(record);

                    PersistenceManager.getInstance().Save<BankAccount>(resultList[0]);
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveBankRecords", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }
 
        #endregion

        #region Bank tranasaction types

        public IList<BankTransactionType> GetBankTransactionTypeList()
        {
            IList<BankTransactionType> outputLst = null;
            try
            {
                // Returns all bank transaction types, unfiltered and unconverted.
                outputLst = PersistenceManager.getInstance().RetrieveAll<BankTransactionType>(null, true);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetBankDepositTypeList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }
 
        #endregion

        #region Appointment management

        #region Appointment Settings

        public IList<AppointmentType> GetAppointmentTypeList()
        {
            IList<AppointmentType> outputLst = null;
            try
            {
                Dictionary<long, int> refCount = new Dictionary<long, int>();
                // Appointment types follow the CanDelete pattern, counted over active appointments
                // by AppointmentType.
                IList<RefCount> RefCountLst = PersistenceManager.getInstance().ExecuteQueryRefCount(
                    "SELECT AppointmentType AS Id, count(*)  AS Count FROM Appointment WHERE IsActive='1' GROUP BY AppointmentType"
                    );

                foreach (RefCount refCountItem in RefCountLst)
                {
                    refCount[refCountItem.Id] = refCountItem.Count;
                }

                outputLst = PersistenceManager.getInstance().RetrieveEquals<AppointmentType>("IsActive", true, null, true);
                foreach (AppointmentType item in outputLst)
                {
                    item.CanDelete = true;
                    if (refCount.ContainsKey(item.AppointmentTypeId) && refCount[item.AppointmentTypeId] > 0)
                    {
                        item.CanDelete = false;
                    }
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetAppointmentTypeList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public IList<AppointmentStatus> GetAppointmentStatusList()
        {
            IList<AppointmentStatus> outputLst = null;
            try
            {
                // Returns all appointment statuses, unfiltered and unconverted.
                outputLst = PersistenceManager.getInstance().RetrieveAll<AppointmentStatus>(null, true);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetAppointmentStatusList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public IList<AppointmentPriority> GetAppointmentPriorityList()
        {
            IList<AppointmentPriority> outputLst = null;
            try
            {
                // Returns all appointment priorities, unfiltered and unconverted.
                outputLst = PersistenceManager.getInstance().RetrieveAll<AppointmentPriority>(null, true);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetAppointmentPriorityList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public IList<AppointmentCategory> GetAppointmentCategoryList()
        {
            IList<AppointmentCategory> outputLst = null;
            try
            {
                Dictionary<long, int> refCount = new Dictionary<long, int>();
                // Categories are counted by the Category column of active appointments and flagged
                // by AppointmentCategoryId.
                IList<RefCount> RefCountLst = PersistenceManager.getInstance().ExecuteQueryRefCount(
                    "SELECT Category AS Id, count(*)  AS Count FROM Appointment WHERE IsActive='1' GROUP BY Category"
                    );

                foreach (RefCount refCountItem in RefCountLst)
                {
                    refCount[refCountItem.Id] = refCountItem.Count;
                }

                outputLst = PersistenceManager.getInstance().RetrieveEquals<AppointmentCategory>("IsActive", true, null, true);
                foreach (AppointmentCategory item in outputLst)
                {
                    item.CanDelete = true;
                    if (refCount.ContainsKey(item.AppointmentCategoryId) && refCount[item.AppointmentCategoryId] > 0)
                    {
                        item.CanDelete = false;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetAppointmentCategoryList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        #endregion

        public AppointmentDetailDTO GetAppointmentDetail(long appointmentId, int langId)
        {
            AppointmentDetailDTO outputDTO = null;
            try
            {
                IList<Appointment> appointmentList = PersistenceManager.getInstance().RetrieveEquals<Appointment>("Id", appointmentId, null, true);
                // Only a lookup that yields exactly one appointment is converted with the language
                // id; otherwise the result is null.
                if (appointmentList != null && appointmentList.Count == 1)
                {
                    outputDTO = AppointmentConverter.convert2DetailDTO(appointmentList[0], langId);
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetAppointmentDetail", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputDTO;
        }

        public IList<AppointmentDTO> GetAppointmentList(UserDetailDTO userDTO, AppointmentFilter filter, int langId)
        {
            // The list starts empty, so a caller who does not resolve to exactly one user gets an
            // empty list rather than null.
            IList<AppointmentDTO> outputLst = new List<AppointmentDTO>();
            try
            {
                IList<User> userList = PersistenceManager.getInstance().RetrieveEquals<User>("Id", userDTO.Id, null, true);
                if (userList != null && userList.Count == 1)
                {
                    IList<Appointment> resultList = null;
                    User user = userList[0];

                    // For callers at or below NormalUserLevel, the ids of the
                    // AppointmentAssignment rows assigned to them are loaded, and the user is set
                    // as userFilter.
                    if (user.UserRole.Level <= Constants.NormalUserLevel)
                    {
                        // The SQL is built by concatenating the numeric user id. The result rows
                        // are plain objects and are passed on unchanged as IdList.
                        IList<object> queryResult = PersistenceManager.getInstance().ExecuteQuery<object>
                            ("SELECT Id FROM AppointmentAssignment WHERE AssignedTo=" + user.Id.ToString(), null, null);
                        // IdList is replaced only when the user has at least one assignment. With
                        // none, it keeps whatever the caller sent, while userFilter is still set.
                        if (queryResult.Count > 0)
                        {
                            filter.IdList = queryResult;
                        }
                        filter.userFilter = user;
                    }

                    // in this case we do not need to show cancelled one in the list.
                    filter.ShowOnlyActive = true;

                    // ShowOnlyActive was forced on just above, whatever the caller's filter said,
                    // and the appointments these criteria select are sorted by DueDateTime.
                    AbstractCriterion criterion = ListingFilterHelper.getCriteriaForAppointment(filter);
                    resultList = PersistenceManager.getInstance().Retrieve<Appointment>(criterion, "DueDateTime", true);

                    if (resultList.Count > 0)
                    {
                        foreach (Appointment result in resultList)
                        {
                            outputLst.Add(AppointmentConverter.convert(result, langId));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetAppointmentList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }


        public bool SaveAppointment(AppointmentDetailDTO appointment, UserDetailDTO userDTO)
        {
            try
            {
                Appointment dbAppointment = AppointmentConverter.convert(appointment);
                User loggedInUser = UserConverter.convert(userDTO);

                // Same new-record rule as contacts: Id -1 gets the creator, creation time and
                // IsActive true, and every save gets modification stamps.
                if (-1 == appointment.Id)
                {
                    dbAppointment.CreatedBy = loggedInUser;
                    dbAppointment.CreatedOn = DateTime.UtcNow.Ticks;
                    dbAppointment.IsActive = true;
                }
                dbAppointment.LastModifiedBy = loggedInUser;
                dbAppointment.LastModifiedOn = DateTime.UtcNow.Ticks;

                PersistenceManager.getInstance().Save<Appointment>(dbAppointment);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveAppointment", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return true;
        }

        public bool DeleteAppointment(AppointmentDetailDTO appointment, UserDetailDTO user)
        {
            IList<Appointment> resultList = null;

            try
            {
                // Only the creator may deactivate an appointment, and the method returns true
                // whether or not a row changed. A stored appointment with a null CreatedBy makes
                // the check throw, which ends in the fault.
                resultList = PersistenceManager.getInstance().RetrieveEquals<Appointment>("Id", appointment.Id, null, true);

                // Who creates who can delete it
                if (resultList.Count > 0 && resultList[0].CreatedBy.Id == user.Id)
                {
                    // The soft delete sets IsActive to 0 and records the deleting user and time.
                    // GetCalendarData and GetReminderData skip appointments whose IsActive is
                    // false.
                    StringBuilder sb = new StringBuilder();

                    // update appointment -- mark it as inactive
                    sb.AppendFormat("UPDATE Appointment SET IsActive='{0}', LastModifiedBy='{1}', LastModifiedOn='{2}' WHERE Id={3}",
                                    0, user.Id, DateTime.UtcNow.Ticks, appointment.Id);

                    PersistenceManager.getInstance().ExecuteSQL(sb.ToString());
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("DeleteAppointment", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return true;
        }

        public void SaveAssignment(AppointmentAssignmentDTO assignment, UserDetailDTO userDTO)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // Records the caller's response to an assignment. AcceptanceType and the response
                // time are written only on the row that both has the given id and is assigned to
                // the caller, so a call from anyone else changes nothing.
                sb.AppendFormat("UPDATE AppointmentAssignment SET AcceptanceType={0}, RespondedOn='{1}' WHERE Id={2} AND AssignedTo={3}",
                    assignment.AcceptanceType.AcceptanceTypeId, DateTime.UtcNow.Ticks, assignment.Id, userDTO.Id);

                PersistenceManager.getInstance().ExecuteSQL(sb.ToString()); 
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveAssignment", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }

        }

        public void UpdateGoogleAppointmentId(long appointmentId, string googleAppointmentId)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // Stores the external appointment id, escaped. A null value is written as an empty
                // string.
                sb.AppendFormat("UPDATE Appointment SET GoogleAppointmentId='{0}' WHERE Id={1}", escapeSqlValue(googleAppointmentId), appointmentId);

                PersistenceManager.getInstance().ExecuteSQL(sb.ToString());
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("UpdateGoogleAppointmentId", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }

        }


        public IList<AcceptanceType> GetAcceptanceTypeList()
        {
            IList<AcceptanceType> outputLst = null;
            try
            {
                // Returns all acceptance types, unfiltered and unconverted.
                outputLst = PersistenceManager.getInstance().RetrieveAll<AcceptanceType>(null, true);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetAcceptanceTypeList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public void SaveAppointmentTypeList(IList<AppointmentType> typeLst)
        {
            try
            {
                // One Save per appointment type in order, stopping at the first failure.
                foreach (AppointmentType item in typeLst)
                {
                    PersistenceManager.getInstance().Save(item);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveAppointmentTypeList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public void SaveAppointmentCategoryList(IList<AppointmentCategory> catLst)
        {
            try
            {
                // One Save per appointment category in order, stopping at the first failure.
                foreach (AppointmentCategory item in catLst)
                {
                    PersistenceManager.getInstance().Save(item);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveAppointmentCategoryList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }



        public void DismissAppointmentReminder(IList<long> assignmentList, UserDetailDTO userDTO)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                // Dismisses reminders per assignment rather than per appointment, so each assignee
                // dismisses their own, and GetReminderData leaves out assignments whose flag is
                // set. As with tasks, an empty id list throws in getIdList.
                sb.AppendFormat("UPDATE AppointmentAssignment SET reminderPopUpDismissed=1 WHERE Id In({0}) AND AssignedTo={1}", getIdList(assignmentList), userDTO.Id);

                PersistenceManager.getInstance().ExecuteSQL(sb.ToString());
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("DismissAppointmentReminder", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        /// <summary>
        /// Joins ids into a comma-separated list for an SQL IN clause. Example: [4, 9, 12] builds
        /// "4,9,12,", and dropping the last character leaves "4,9,12".
        /// </summary>
        private string getIdList(IList<long> idList)
        {
            StringBuilder sb = new StringBuilder();
            foreach (long id in idList)
            {
                sb.AppendFormat("{0},", id);
            }
            // For an empty list the builder's length is 0, so this asks for a length of -1 and
            // StringBuilder.ToString throws ArgumentOutOfRangeException.
            return sb.ToString(0, sb.Length - 1);
        }

        /// <summary>
        /// Escapes free text before it is placed between single quotes in the SQL built by hand.
        /// Null comes back as null. On the non-MySQL path, it's becomes it''s, which the database
        /// reads back as the original text.
        /// </summary>
        private static string escapeSqlValue(string value)
        {
            if (value == null) return null;
            // MySQL escapes with backslashes; SQLite only knows the doubled quote, so a NUL is joined in as char(0).
            return PersistenceManager.getInstance().dbConnector is DataAccessLayer.MySQLConnector ? MySql.Data.MySqlClient.MySqlHelper.EscapeString(value) : value.Replace("'", "''").Replace("\0", "'||char(0)||'");
        }
	    #endregion


        public CompanyInfoDTO GetCompanyDetail()
        {
            CompanyInfoDTO outputDTO = null;
            try
            {
                // Company information is treated as a single record: the first row is converted,
                // and an empty table gives null.
                IList<CompanyInfo> resultList = PersistenceManager.getInstance().RetrieveAll<CompanyInfo>(null, true);
                if (resultList != null && resultList.Count > 0)
                {
                    outputDTO = CompanyInfoConverter.convert(resultList[0]);
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetCompanyDetail", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputDTO;
        }

        public void SaveCompanyDetail(CompanyInfoDTO companyDto, UserDetailDTO userDTO)
        {
            try
            {
                CompanyInfo dbCompany = CompanyInfoConverter.convert(companyDto);
                User loggedInUser = UserConverter.convert(userDTO);

                // Id -1 gets the creator and creation time but, unlike contacts, no IsActive
                // value. Every save gets modification stamps.
                if (-1 == companyDto.Id)
                {
                    dbCompany.CreatedBy = loggedInUser;
                    dbCompany.CreatedOn = DateTime.UtcNow.Ticks;
                }
                dbCompany.LastModifiedBy = loggedInUser;
                dbCompany.LastModifiedOn = DateTime.UtcNow.Ticks;

                PersistenceManager.getInstance().Save<CompanyInfo>(dbCompany);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveCompanyDetail", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public IList<DomainInfoDTO> GetDomainTypeList()
        {
            IList<DomainInfoDTO> outputLst = new List<DomainInfoDTO>();
            try
            {
                // Returns all domain rows, converted one by one.
                IList<DomainInfo> resultLst = PersistenceManager.getInstance().RetrieveAll<DomainInfo>(null, true);
                foreach (DomainInfo item in resultLst)
                {
                    outputLst.Add(DomainInfoConverter.convert(item));
                }
            }
            catch (Exception ex)
            {
                // This catch block raises the fault without logging. So do those of
                // SaveDomainDetail, the two company email methods, GetDuesList, SaveDuesDetail and
                // SaveDuesList.
                CalendarServiceFault fault = new CalendarServiceFault("GetDomainTypeList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public void SaveDomainDetail(DomainInfoDTO domainDTO)
        {
            try
            {
                DomainInfo domain = DomainInfoConverter.convert(domainDTO);
                // The converted domain is saved directly, with no stamps.
                PersistenceManager.getInstance().Save<DomainInfo>(domain);

            }
            catch (Exception ex)
            {
                CalendarServiceFault fault = new CalendarServiceFault("SaveDomainDetail", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public CompanyEmailDTO  GetCompanyEmailDetail()
        {
            CompanyEmailDTO outputDTO = null;
            try
            {
                IList<CompanyEmailInfo> resultList = PersistenceManager.getInstance().RetrieveAll<CompanyEmailInfo>(null, true);
                // The stored email settings are converted only when exactly one row exists.
                if (resultList != null && resultList.Count == 1)
                {
                    outputDTO = CompanyEmailInfoConverter.convert(resultList[0]);
                }
                else
                {
                    // Zero rows, or more than one, give a new empty CompanyEmailDTO, so this
                    // method never returns null unless a fault is raised.
                    outputDTO = new CompanyEmailDTO();
                }

            }
            catch (Exception ex)
            {

                CalendarServiceFault fault = new CalendarServiceFault("GetCompanyEmailDetail", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputDTO;
        }

        public void SaveCompanyEmailDetail(CompanyEmailDTO companyemailDto)
        {
            try
            {
                CompanyEmailInfo companyemail = CompanyEmailInfoConverter.convert(companyemailDto);
                // The converted email settings are saved directly, with no stamps and no check for
                // an existing row.
                PersistenceManager.getInstance().Save<CompanyEmailInfo>(companyemail);

            }
            catch (Exception ex)
            {
                CalendarServiceFault fault = new CalendarServiceFault("SaveCompanyEmailDetail", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        #region widgets

        public IList<MonthViewSummary> GetMonthViewSummary(DateTime startDate, DateTime endDate, DateTime today, long timeZoneDiff, UserDetailDTO userDTO)
        {
            Dictionary<String, MonthViewSummary> outputDict = null;

            try
            {
                // MonthViewSummaryHelper computes the whole month summary from the caller, the
                // date range, today's date and the time-zone difference. This method only adds the
                // fault handling.
                MonthViewSummaryHelper helper = new MonthViewSummaryHelper(userDTO, startDate, endDate, today, timeZoneDiff);
                outputDict = helper.GetMonthViewSummary();

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetMonthViewSummary", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            // The dictionary's values are returned in its enumeration order. Its string keys are
            // dropped, and no sorting happens here.
            return outputDict.Values.ToList();
        }
        
        public IList<DayViewElementDTO> GetCalendarData(CalendarDataFilter filter, UserDetailDTO userDTO)
        {
            IList<DayViewElementDTO> outputLst = new List<DayViewElementDTO>();
            try
            {
                // Builds the combined day view of appointments and tasks for the caller.
                // Appointments are loaded first, then tasks, and the same filter object is reused
                // with its IdList reset between the two.
                IList<User> userList = PersistenceManager.getInstance().RetrieveEquals<User>("Id", userDTO.Id, null, true);
                if (userList != null && userList.Count == 1)
                {
                    User user = userList[0];
                    // Normal users, and any caller who sets applyUserFilter, are narrowed to their
                    // own assignments. Other callers get IdList cleared, so the criteria builder
                    // receives no id list.
                    if (user.UserRole.Level <= Constants.NormalUserLevel || filter.applyUserFilter)
                    {
                        IList<object> queryResult = PersistenceManager.getInstance().ExecuteQuery<object>
                            ("SELECT Id FROM AppointmentAssignment WHERE AssignedTo=" + user.Id.ToString(), null, null);
                        // With no assignments, IdList is left as the caller sent it.
                        if (queryResult.Count > 0)
                        {
                            filter.IdList = queryResult;
                        }
                    }
                    else
                    {
                        filter.IdList = null;
                    }
                        
                    AbstractCriterion criterion = ListingFilterHelper.getCriteriaForCalendarData(filter);
                    IList<Appointment> apResultList = PersistenceManager.getInstance().Retrieve<Appointment>(criterion, "DueDateTime", true);

                    // Only active appointments are expanded, one day-view element per qualifying
                    // assignment.
                    if (apResultList.Count > 0)
                    {
                        foreach (Appointment apResult in apResultList)
                        {
                            if (apResult.IsActive == true)
                            {
                                foreach (AppointmentAssignment assignment in apResult.AssignedTo)
                                {
                                    // && binds tighter than ||, so the test is: the assignment
                                    // belongs to the caller, or the caller ranks above
                                    // NormalUserLevel and did not set applyUserFilter. Example: an
                                    // admin without the filter sees an appointment assigned to
                                    // three users as three elements, each with its assignee's
                                    // UserId, while a normal user sees only their own.
                                    if (userDTO.Id == assignment.AssignedTo.Id || user.UserRole.Level > Constants.NormalUserLevel && !filter.applyUserFilter)
                                    {
                                        DayViewElementDTO item = AppointmentConverter.convert2DayViewElement(apResult, userDTO.Id);
                                        // UserId is overwritten with the assignee after
                                        // conversion, while the conversion itself receives the
                                        // caller's id.
                                        item.UserId = assignment.AssignedTo.Id;
                                        outputLst.Add(item);
                                    }
                                }
                            }
                        }
                    }

                    // task
                    if (user.UserRole.Level <= Constants.NormalUserLevel || filter.applyUserFilter)
                    {
                        // For tasks, IdList is replaced by the caller's assigned task ids even
                        // when that list is empty, unlike the appointment step. The id list from
                        // the appointment step therefore never reaches the task criteria.
                        IList<object> queryResult = PersistenceManager.getInstance().ExecuteQuery<object>
                            ("SELECT Id FROM Task WHERE AssignedTo=" + user.Id.ToString(), null, null);
                        filter.IdList = queryResult;
                    }
                    else
                    {
                        filter.IdList = null;
                    }
                        
                    // The same criteria builder is used for tasks, sorted by DueDateTime. Inactive
                    // tasks are dropped in the loop below, and each remaining task is converted
                    // once with the caller's id.
                    criterion = ListingFilterHelper.getCriteriaForCalendarData(filter);
                    IList<Task> taskResultList = PersistenceManager.getInstance().Retrieve<Task>(criterion, "DueDateTime", true);

                    if (taskResultList.Count > 0)
                    {
                        foreach (Task tkResultLst in taskResultList)
                        {
                            if (tkResultLst.IsActive == true)
                            {
                                outputLst.Add(TaskConverter.convert2DayViewElement(tkResultLst, userDTO.Id));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetCalendarData", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public IList<DayViewElementDTO> GetReminderData(CalendarDataFilter filter, UserDetailDTO userDTO)
        {
            IList<DayViewElementDTO> outputLst = new List<DayViewElementDTO>();
            try
            {
                // Collects the reminders still pending for the caller alone, whatever their role:
                // undismissed appointment assignments and undismissed active tasks assigned to
                // them.
                IList<User> userList = PersistenceManager.getInstance().RetrieveEquals<User>("Id", userDTO.Id, null, true);
                if (userList != null && userList.Count == 1)
                {
                    User user = userList[0];

                    IList<object> queryResult = PersistenceManager.getInstance().ExecuteQuery<object>
                        ("SELECT Id FROM AppointmentAssignment WHERE AssignedTo=" + user.Id.ToString(), null, null);
                    // The appointment step runs only when the caller has assignments. Otherwise it
                    // is skipped, and IdList keeps the caller's value until the task step.
                    if (queryResult.Count > 0)
                    {
                        filter.IdList = queryResult;

                        AbstractCriterion criterion = ListingFilterHelper.getCriteriaForCalendarData(filter);
                        IList<Appointment> apResultList = PersistenceManager.getInstance().Retrieve<Appointment>(criterion, "DueDateTime", true);

                        if (apResultList.Count > 0)
                        {
                            foreach (Appointment apResult in apResultList)
                            {
                                if (apResult.IsActive == true)
                                {
                                    foreach (AppointmentAssignment assignment in apResult.AssignedTo)
                                    {
                                        // Only the caller's own assignment counts here, and only
                                        // if its reminder has not been dismissed through
                                        // DismissAppointmentReminder.
                                        if (userDTO.Id == assignment.AssignedTo.Id && !assignment.reminderPopUpDismissed)
                                        {
                                            DayViewElementDTO item = AppointmentConverter.convert2DayViewElement(apResult, userDTO.Id);
                                            item.UserId = assignment.AssignedTo.Id;
                                            outputLst.Add(item);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    /// the task is being fetched ONLY for the current user session (logged in user).
                    /// If other users's task needs to be seen than this call needs to be split depending
                    /// on specific user context and then fetched. This is to avoid the first call expense
                    /// in case the user id list is empty or the data set is too big if the user id list is the entire list
                    /// which will have to be maintained and this is just overhead.

                    queryResult = PersistenceManager.getInstance().ExecuteQuery<object>
                        ("SELECT Id FROM Task WHERE IsActive='1' AND reminderPopUpDismissed=" + 0 + " AND AssignedTo=" + user.Id.ToString(), null, null);
                    // The task ids above already exclude inactive and dismissed tasks, because the
                    // literal 0 is joined into the query as reminderPopUpDismissed=0. The loop
                    // below therefore adds every task the criteria return without checking
                    // IsActive again.
                    if (queryResult.Count > 0)
                    {
                        filter.IdList = queryResult;

                        AbstractCriterion criterion = ListingFilterHelper.getCriteriaForCalendarData(filter);
                        IList<Task> taskResultList = PersistenceManager.getInstance().Retrieve<Task>(criterion, "DueDateTime", true);

                        if (taskResultList.Count > 0)
                        {
                            foreach (Task tkResultLst in taskResultList)
                            {
                                outputLst.Add(TaskConverter.convert2DayViewElement(tkResultLst, userDTO.Id));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetCalendarData", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        #endregion

        #region Dues Pending

        public IList<DuesSourceType> GetDuesSourceList()
        {
            IList<DuesSourceType> outputLst = null;
            try
            {
                // Returns all dues sources, unfiltered and unconverted.
                outputLst = PersistenceManager.getInstance().RetrieveAll<DuesSourceType>(null, true);
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetDuesSourceList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputLst;
        }

        public void SaveDuesSourceFields(long Id, string companyID)
        {
            IList<DuesSourceType> idList = null;
            try
            {
                idList = null;
                // Marks one dues source as selected and all the others as not. It stores the
                // company code on one particular source and clears it on the rest, so every source
                // gets two UPDATE statements.
                idList = PersistenceManager.getInstance().RetrieveAll<DuesSourceType>(null, true);

                foreach (DuesSourceType type in idList)
                {
                    // Example: with sources 1, 2 and 3 and Id 2, source 2 gets Selected='1' and
                    // sources 1 and 3 get Selected='0'; an Id that matches no source leaves none
                    // selected. Convert.ToInt32 turns true and false into 1 and 0.
                    if (type.DuesSourceTypeId == Id)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat("UPDATE DuesSourceType SET Selected='{0}' WHERE DuesSourceTypeId={1}", Convert.ToInt32(true), type.DuesSourceTypeId);

                        PersistenceManager.getInstance().ExecuteSQL(sb.ToString());
                    }

                    if (type.DuesSourceTypeId != Id)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat("UPDATE DuesSourceType SET Selected='{0}' WHERE DuesSourceTypeId={1}", Convert.ToInt32(false), type.DuesSourceTypeId);
                        
                        PersistenceManager.getInstance().ExecuteSQL(sb.ToString());
                    }

                    // The escaped company code is written only on the source whose upper-cased
                    // name equals the literal compared here. Every other source has CompanyCode
                    // set to the empty string. ToUpper uses the current culture.
                    if (type.DuesSourceName.ToUpper() == "SAGE")
                    {
                        StringBuilder sbVal = new StringBuilder();
                        sbVal.AppendFormat("UPDATE DuesSourceType SET CompanyCode='{0}' WHERE DuesSourceTypeId={1}", escapeSqlValue(companyID), type.DuesSourceTypeId);

                        PersistenceManager.getInstance().ExecuteSQL(sbVal.ToString());
                    }

                    if (type.DuesSourceName.ToUpper() != "SAGE")
                    {
                        StringBuilder sbVal = new StringBuilder();
                        sbVal.AppendFormat("UPDATE DuesSourceType SET CompanyCode='' WHERE DuesSourceTypeId={0}", type.DuesSourceTypeId);

                        PersistenceManager.getInstance().ExecuteSQL(sbVal.ToString());
                    }
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveDuesSourceDefault", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public IList<DuesDTO> GetDuesList()
        {
            IList<DuesDTO> outputLst = new List<DuesDTO>();
            try
            {
                // Returns all dues rows, each converted to a detail DTO.
                IList<Dues> resultLst = PersistenceManager.getInstance().RetrieveAll<Dues>(null, true);
                foreach (Dues item in resultLst)
                {
                    outputLst.Add(DuesConverter.convertToDetailDTO(item));
                }
            }
            catch (Exception ex)
            {
                CalendarServiceFault fault = new CalendarServiceFault("GetDuesList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            } 
            return outputLst;
        }


        public DuesDTO GetDuesDetail(long DuesId)
        {
            DuesDTO outputDTO = null;
            try
            {
                // Exactly one match is converted; otherwise the result is null.
                IList<Dues> _duesData = PersistenceManager.getInstance().RetrieveEquals<Dues>("Id", DuesId, null, true);
                if (_duesData != null && _duesData.Count == 1)
                {
                    outputDTO = DuesConverter.convertToDetailDTO(_duesData[0]);
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetDuesDetail", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputDTO;
        }

        public void SaveDuesDetail(DuesDTO duesDTO)
        {
            try
            {
                // The converted dues row is saved directly, with no stamps.
                Dues dues = DuesConverter.convert(duesDTO);
                PersistenceManager.getInstance().Save<Dues>(dues);

            }
            catch (Exception ex)
            {
                CalendarServiceFault fault = new CalendarServiceFault("SaveDuesDetail", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public void SaveDuesList(IList<DuesDTO> duesList)
        {
            Dues dues = null;
            try
            {
                // Each DTO is converted and saved in turn, and the single dues variable is reused
                // across iterations. The first failure stops the loop.
                foreach (DuesDTO item in duesList)
                {
                    dues = DuesConverter.convert(item);
                    PersistenceManager.getInstance().Save<Dues>(dues);
                   
                }
            }
            catch (Exception ex)
            {
                CalendarServiceFault fault = new CalendarServiceFault("SaveDuesList", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public void SaveCompletedStatus(long Id, bool status)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // Stores the completion flag as 1 or 0 through Convert.ToInt32; for example, true
                // gives Completed='1'.
                sb.AppendFormat("UPDATE Dues SET Completed='{0}' WHERE Id={1}", Convert.ToInt32(status), Id);

                PersistenceManager.getInstance().ExecuteSQL(sb.ToString());
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("SaveCompletedStatus", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public void DeleteDues()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // Removes every row from the Dues table with no condition. This is a hard delete,
                // not the IsActive pattern used elsewhere.
                sb.AppendFormat("Delete from Dues");

                PersistenceManager.getInstance().ExecuteSQL(sb.ToString());
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("DeleteDues", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }


        #endregion


        #region Deployment Information
        public DeploymentInfo GetDeploymentInfo()
        {
            DeploymentInfo outputDTO = null;

            try
            {
                // Returns the first deployment row, or null when there is none.
                IList<DeploymentInfo> resultList = PersistenceManager.getInstance().RetrieveAll<DeploymentInfo>(null, true);
                if (resultList != null && resultList.Count > 0)
                {
                    outputDTO = resultList[0];
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetDeploymentInfo", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputDTO;
        }

        public void SaveDeploymentInfo(DeploymentInfo deploymentInfo)
        {
            try
            {
                DeploymentInfo dbDeploymentInfo;
                // Treats deployment info as a single row. The first stored row is updated, or a
                // new one is created when the table is empty.
                IList<DeploymentInfo> resultList = PersistenceManager.getInstance().RetrieveAll<DeploymentInfo>(null, true);
                if (resultList != null && resultList.Count > 0)
                {
                    dbDeploymentInfo = resultList[0];
                }
                else
                {
                    dbDeploymentInfo = new DeploymentInfo();
                }
                    // Only LicenseData and AdditionalInfo are copied from the argument; any other
                    // values it carries are ignored, and the stored or new entity is what gets
                    // saved.
                    dbDeploymentInfo.LicenseData = deploymentInfo.LicenseData;
                    dbDeploymentInfo.AdditionalInfo = deploymentInfo.AdditionalInfo;
                    PersistenceManager.getInstance().Save<DeploymentInfo>(dbDeploymentInfo);
                
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);
                CalendarServiceFault fault = new CalendarServiceFault("SaveDeploymentInfo", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }
        public PrintFormat GetPrintFormat()
        {
            PrintFormat outputDTO = null;
            try
            {
                // Returns the first print format row, or null when there is none.
                IList<PrintFormat> resultList = PersistenceManager.getInstance().RetrieveAll<PrintFormat>(null, true);

                if (resultList != null && resultList.Count > 0)
                {
                    outputDTO = resultList[0];
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetPrintFormat", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputDTO;
        }

        public PrintFormat SavePrintFormat(PrintFormat format)
        {
            try
            {
                // Saves the object passed in and returns that same instance, not a freshly loaded
                // copy.
                PersistenceManager.getInstance().Save<PrintFormat>(format);
                return format;
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);
                CalendarServiceFault fault = new CalendarServiceFault("SavePrintFormat", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        public BarCodePageSettings GetBarCodePageSettings()
        {
            BarCodePageSettings outputDTO = null;
            try
            {
                // Returns the first barcode page settings row, or null when there is none.
                IList<BarCodePageSettings> resultList = PersistenceManager.getInstance().RetrieveAll<BarCodePageSettings>(null, true);

                if (resultList != null && resultList.Count > 0)
                {
                    outputDTO = resultList[0];
                }

            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);

                CalendarServiceFault fault = new CalendarServiceFault("GetBarCodePageSettings", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
            return outputDTO;
        }

        public BarCodePageSettings SaveBarCodePageSettings(BarCodePageSettings format)
        {
            try
            {
                // Saves the object passed in and returns that same instance, as SavePrintFormat
                // does.
                PersistenceManager.getInstance().Save<BarCodePageSettings>(format);
                return format;
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);
                CalendarServiceFault fault = new CalendarServiceFault("SaveBarCodePageSettings", "DB Failure", -1, ex);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }

        #endregion
    }
}
