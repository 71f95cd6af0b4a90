/*
 * Persisted calendar appointment and the per-user assignments that link it to attendees.
 * Appointment carries title, description, location, due and end times, a Contact with email and
 * SMS flags, lookup references for status, priority, category and type, and an external calendar
 * id. Each AppointmentAssignment records one user, whether that user's attendance is optional, the
 * AcceptanceType answer, a dismissed pop-up flag and a response time.
 */
using System.ServiceModel;
using NHibernate;
using NHibernate.Cfg.MappingSchema;
using NHibernate.Cfg;
using System.Collections.Generic;


namespace CalendarService
{
    /// <summary>
    /// Members are virtual, which NHibernate proxies need so that they can override them.
    /// </summary>
    internal class Appointment : DataEntity
    {
        internal virtual string Title { get; set; }
        internal virtual string Description { get; set; }
        
        internal virtual string Location { get; set; }   
        /// <summary>
        /// Due and end times are longs; the month-view queries compare DueDateTime directly with
        /// DateTime.Ticks values.
        /// </summary>
        internal virtual long DueDateTime { get; set; }
        internal virtual long EndDateTime { get; set; }
        internal virtual Contact Contact { get; set; }
        internal virtual bool EmailContact { get; set; }
        internal virtual bool SmsContact { get; set; }
        internal virtual AppointmentStatus Status { get; set; }
        internal virtual AppointmentPriority Priority { get; set; }
        internal virtual AppointmentCategory Category { get; set; }
        internal virtual AppointmentType AppointmentType { get; set; }
        internal virtual IList<AppointmentAssignment> AssignedTo { get; set; }
        internal virtual string GoogleAppointmentId { get; set; }  
    }

    internal class AppointmentAssignment
    {
        internal virtual long Id { get; set; }
        internal virtual User AssignedTo { get; set; }
        internal virtual bool IsOptional { get; set; }
        internal virtual AcceptanceType AcceptanceType { get; set; }
        internal virtual bool reminderPopUpDismissed { get; set; }
        internal virtual long RespondedOn { get; set; }
    }
}
