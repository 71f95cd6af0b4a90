/*
 * Task status type that adds only a parameterless constructor to AbstractStatus.
 */
using System.Runtime.Serialization;

namespace CalendarService {
  [KnownType(typeof(TaskStatus))]	
  public class TaskStatus : AbstractStatus {
    public TaskStatus() : base() { }
  }
}
