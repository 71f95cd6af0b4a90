/*
 * Internal task entity holding a title, description, due time, priority, type, status, linked
 * contact and assignee, comments, reminder and contact email and SMS flags, an external task id
 * and a completion time. Every property is virtual, so a generated subclass can override it.
 */
using System.Timers;
using CalendarService.Internal;
using CalendarService.Locale;

namespace CalendarService {
  internal class Task : DataEntity{
    internal virtual string Title { get; set; }
    internal virtual string Description { get; set; }
    internal virtual long DueDateTime { get; set; }
    internal virtual TaskPriority Priority { get; set; }
    internal virtual TaskType TaskType { get; set; }
    internal virtual Contact Contact { get; set; }
    internal virtual User AssignedTo { get; set; }
    internal virtual TaskStatus Status { get; set; }
    internal virtual string Comments { get; set; }
    internal virtual bool reminderPopUpDismissed { get; set; }
    internal virtual bool EmailContact { get; set; }
    internal virtual bool SmsContact { get; set; }
    internal virtual string GoogleTaskId { get; set; }
    internal virtual long CompletedOn { get; set; }
  }
}
