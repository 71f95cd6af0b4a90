/*
 * Carries the full editable state of one appointment: its timing, contact, email and SMS flags,
 * status, priority, category and type, its assignees and its audit fields. Every member is a plain
 * auto-property, so nothing here checks, derives or defaults a value.
 */
using System;
using System.Collections.Generic;

namespace CalendarService.DTO
{
    public class AppointmentDetailDTO
    {
        public long Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// Nothing in this class requires EndDateTime to fall after DueDateTime; any such ordering
        /// has to be checked by the code that fills it.
        /// </summary>
        public DateTime DueDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public ContactRefDTO Contact { get; set; }
        public bool EmailContact { get; set; }
        public bool SmsContact { get; set; }
        public AppointmentStatus Status { get; set; }
        public AppointmentPriority Priority { get; set; }
        public AppointmentCategory Category { get; set; }
        public AppointmentType AppointmentType { get; set; }
        /// <summary>
        /// Stays null until assigned, because this class never creates the list.
        /// </summary>
        public IList<AppointmentAssignmentDTO> AssignedTo { get; set; }
        public UserRefDTO CreatedBy { get; set; }
        public DateTime CreatedOn { get; set; }
        public UserRefDTO LastModifiedBy { get; set; }
        public DateTime LastModifiedOn { get; set; }
        public bool IsActive { get; set; }
        public string GoogleAppointmentId { get; set; }
    }
}
