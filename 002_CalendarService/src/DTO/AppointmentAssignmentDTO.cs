/*
 * Carries one appointment assignment: the assigned user, separate optional and required flags, an
 * acceptance type, a dismissed-reminder flag and a nullable response time.
 */
using System;

namespace CalendarService.DTO {
  public class AppointmentAssignmentDTO {
    public long Id { get; set; }
    public UserRefDTO AssignedTo { get; set; }
    public bool IsOptional { get; set; }
    public bool IsRequired { get; set; }
    public AcceptanceType AcceptanceType { get; set; }
    public bool reminderPopUpDismissed { get; set; }
    public DateTime? RespondedOn { get; set; }
  }
}
