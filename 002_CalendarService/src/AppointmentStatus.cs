/*
 * Appointment status lookup; it adds nothing to the fields it inherits from AbstractStatus.
 */
namespace CalendarService
{
    public class AppointmentStatus: AbstractStatus
    {
    }
}
