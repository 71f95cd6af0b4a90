/*
 * Carries one appointment between the service and the client as plain settable properties, with
 * people given as user references and assignment records.
 */
using System;
using System.Collections.Generic;

namespace CalendarService.DTO
{
  /// <summary>
  /// Appointment row for listings; priority, category, type and status carry their names.
  /// </summary>
  public class AppointmentDTO
  {
    public long Id { get; set; }
    public String Title { get; set; }
    public String Description { get; set; }
    public String Location { get; set; }
    public DateTime DueDateTime { get; set; }
    /// <summary>
    /// Stored as a length, not an end time. An appointment due at 10:00 with a Duration of 1:30
    /// ends at 11:30.
    /// </summary>
    public TimeSpan Duration { get; set; }
    public UserRefDTO CreatedBy { get; set; }
    public IList<AppointmentAssignmentDTO> AssignedTo { get; set; }
    public String PriorityShortName { get; set; }
    public String Category { get; set; }
    public String Type { get; set; }
    public String Status { get; set; }
    public String GoogleAppointmentId { get; set; }
    public String Contact { get; set; }
    public String ContactEmail { get; set; }
  }
}
