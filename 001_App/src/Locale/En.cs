/*
 * Holds the fixed log texts of the caches as internal string constants of one static class. Most
 * come in pairs: a text, and the same text with _Finish added. Because they are const, each value
 * is built into every use when the code is compiled, and only code in this assembly can reach
 * them. Every value here equals its name, apart from the two IdWithType entries.
 */
namespace Locale
{
    /// <summary>
    /// The English log texts of the caches. Each text is its own name. The two IdWithType
    /// values are data: the prefixes the service puts before an appointment or task id in
    /// DayViewElementDTO.IdWithType.
    /// </summary>
    internal static class En
    {
        /// <summary>
        /// A pair, like most below: a text and the same text with _Finish added. When adding a
        /// text, give it a _Finish partner if it follows this pattern, and set its value to its
        /// name.
        /// </summary>
        internal const string AddRange = "AddRange";
        internal const string AddRange_Finish = "AddRange_Finish";
        internal const string BasicInfo_BasicInfo = "BasicInfo_BasicInfo";
        internal const string BasicInfo_Finish = "BasicInfo_Finish";
        internal const string BasicInfo_GetAppointments = "BasicInfo_GetAppointments";
        internal const string BasicInfo_GetAppointments_Finish = "BasicInfo_GetAppointments_Finish";
        /// <summary>
        /// This name has three texts, not two: the plain one, a second one ending in _2, and the
        /// _Finish one.
        /// </summary>
        internal const string BasicInfo_OnCompleteArgs = "BasicInfo_OnCompleteArgs";
        internal const string BasicInfo_OnCompleteArgs_2 = "BasicInfo_OnCompleteArgs_2";
        internal const string BasicInfo_OnCompleteArgs_Finish = "BasicInfo_OnCompleteArgs_Finish";
        internal const string BasicInfo_RefreshAppointments = "BasicInfo_RefreshAppointments";
        internal const string BasicInfo_RefreshAppointments_Finish = "BasicInfo_RefreshAppointments_Finish";
        internal const string BasicInfo_RefreshContacts = "BasicInfo_RefreshContacts";
        internal const string BasicInfo_RefreshContacts_Finish = "BasicInfo_RefreshContacts_Finish";
        internal const string BasicInfo_RemoveAppointmentById = "BasicInfo_RemoveAppointmentById";
        internal const string BasicInfo_RemoveAppointmentById_Finish = "BasicInfo_RemoveAppointmentById_Finish";
        internal const string BasicInfo_RemoveContactById = "BasicInfo_RemoveContactById";
        internal const string BasicInfo_RemoveContactById_Finish = "BasicInfo_RemoveContactById_Finish";
        internal const string BasicInfo_SetNewAppointments = "BasicInfo_SetNewAppointments";
        internal const string BasicInfo_SetNewAppointments_Finish = "BasicInfo_SetNewAppointments_Finish";
        internal const string BasicInfo_clientSN_AppointmentOperationStatusEvent = "BasicInfo_clientSN_AppointmentOperationStatusEvent";
        internal const string BasicInfo_clientSN_AppointmentOperationStatusEvent_Finish = "BasicInfo_clientSN_AppointmentOperationStatusEvent_Finish";
        internal const string ContactInfo_GetContactRefs = "ContactInfo_GetContactRefs";
        internal const string ContactInfo_GetContactRefs_Finish = "ContactInfo_GetContactRefs_Finish";
        internal const string DayViewInfo_IsValidIdAndDateRange = "DayViewInfo_IsValidIdAndDateRange";
        internal const string DayViewInfo_IsValidIdAndDateRange_Finish = "DayViewInfo_IsValidIdAndDateRange_Finish";
        /// <summary>
        /// This pair marks its two points with Get and Got in the middle, not with a _Finish
        /// suffix.
        /// </summary>
        internal const string GetAppointments_Get_Appointments = "GetAppointments_Get_Appointments";
        internal const string GetAppointments_Got_Appointments = "GetAppointments_Got_Appointments";
        internal const string GetDayViews_GetDayViews = "GetDayViews_GetDayViews";
        internal const string GetDayViews_GetDayViews_Finish = "GetDayViews_GetDayViews_Finish";
        /// <summary>
        /// A third text for this name, besides the plain one and _Finish. The value is its name, as
        /// with every text that is not a prefix.
        /// </summary>
        internal const string GetDayViews_GetDayViews_FinishUp = "GetDayViews_GetDayViews_FinishUp";
        internal const string GetDayViews_clientSN_AppointmentUpdateInfoEvent = "GetDayViews_clientSN_AppointmentUpdateInfoEvent";
        internal const string GetDayViews_clientSN_AppointmentUpdateInfoEvent_Exists = "GetDayViews_clientSN_AppointmentUpdateInfoEvent_Exists";
        internal const string GetDayViews_clientSN_AppointmentUpdateInfoEvent_Finish = "GetDayViews_clientSN_AppointmentUpdateInfoEvent_Finish";
        /// <summary>
        /// Unlike the log texts, this value differs from its name. Editing it changes which ids
        /// match, not just what is logged. The semicolon belongs to the value, so a text matches
        /// this prefix only if the semicolon follows the word.
        /// </summary>
        internal const string GetDayViews_clientSN_AppointmentUpdateInfoEvent_IdWithType = "appointment;";
        internal const string GetDayViews_clientSN_AppointmentUpdateInfoEvent_Remove = "GetDayViews_clientSN_AppointmentUpdateInfoEvent_Remove";
        /// <summary>
        /// The second prefix, in the same form as the first: a word, then a semicolon. Its name
        /// ends in IdWithType2, which sets it apart from the first prefix.
        /// </summary>
        internal const string GetDayViews_clientSN_DayViewCreateInfoEvent_IdWithType2 = "task;";
        internal const string SUB_CompletedWork = "SUB_CompletedWork";
        internal const string SUB_CompletedWork_Finish = "SUB_CompletedWork_Finish";
        internal const string SUB_ContactOperationStatusEvent = "SUB_ContactOperationStatusEvent";
        internal const string SUB_ContactOperationStatusEvent_Finish = "SUB_ContactOperationStatusEvent_Finish";
        internal const string SUB_CreateInstance = "SUB_CreateInstance";
        internal const string SUB_CreateInstance_Finish = "SUB_CreateInstance_Finish";
        internal const string SUB_DayViewCreateOperation = "SUB_DayViewCreateOperation";
        /// <summary>
        /// SUB_DayViewCreateOperationDue, its _IDChecked text and SUB_DayViewWorkerGetDayViews have
        /// no _Finish partner. Only SUB_DayViewCreateOperation has one.
        /// </summary>
        internal const string SUB_DayViewCreateOperationDue = "SUB_DayViewCreateOperationDue";
        internal const string SUB_DayViewCreateOperationDue_IDChecked = "SUB_DayViewCreateOperationDue_IDChecked";
        internal const string SUB_DayViewCreateOperation_Finish = "SUB_DayViewCreateOperation_Finish";
        internal const string SUB_DayViewWorkerGetDayViews = "SUB_DayViewWorkerGetDayViews";
        internal const string SUB_DefaultContactRef = "SUB_DefaultContactRef";
        internal const string SUB_DefaultContactRef_Finish = "SUB_DefaultContactRef_Finish";
        internal const string SUB_GetContactRefs = "SUB_GetContactRefs";
        internal const string SUB_GetContactRefs_Finish = "SUB_GetContactRefs_Finish";
        internal const string SUB_GetContacts = "SUB_GetContacts";
        internal const string SUB_GetContacts_Finish = "SUB_GetContacts_Finish";
        /// <summary>
        /// SUB_PreByPassived and SUB_ProcessDayViews_Completed stand alone, with no _Finish
        /// partner.
        /// </summary>
        internal const string SUB_PreByPassived = "SUB_PreByPassived";
        internal const string SUB_ProcessDayViews_Completed = "SUB_ProcessDayViews_Completed";
        internal const string SUB_RefreshAppointments = "SUB_RefreshAppointments";
        internal const string SUB_RefreshAppointments_Finish = "SUB_RefreshAppointments_Finish";
        internal const string SUB_SetContactRefs = "SUB_SetContactRefs";
        internal const string SUB_SetContactRefs_Finish = "SUB_SetContactRefs_Finish";
        internal const string SUB_SetContacts = "SUB_SetContacts";
        internal const string SUB_SetContacts_Finish = "SUB_SetContacts_Finish";
        internal const string SUB_UpdateDues = "SUB_UpdateDues";
        internal const string SUB_UpdateDues_Finish = "SUB_UpdateDues_Finish";
        /// <summary>
        /// Entries follow ordinal order by name. SUB_WorkCompleteRef and its _Finish sit between
        /// SUB_WorkComplete and SUB_WorkComplete_Finish, because 'R' sorts before '_'. In the same
        /// way, BasicInfo_SetNewAppointments_Finish comes before BasicInfo_clientSN_..., since
        /// capitals sort before lowercase letters.
        /// </summary>
        internal const string SUB_WorkComplete = "SUB_WorkComplete";
        internal const string SUB_WorkCompleteRef = "SUB_WorkCompleteRef";
        internal const string SUB_WorkCompleteRef_Finish = "SUB_WorkCompleteRef_Finish";
        internal const string SUB_WorkComplete_Finish = "SUB_WorkComplete_Finish";
        internal const string SUB_WorkDo = "SUB_WorkDo";
        internal const string SUB_WorkDo_Finish = "SUB_WorkDo_Finish";
    }
}
