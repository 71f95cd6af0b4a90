/*
 * Drives the calendar side of the client through AppointmentService, TaskService and
 * CalendarQueryService in local time. NewAppointment and NewTask save records assigned to the
 * current user, then find them again by title to learn their ids. Each test then checks lists and
 * detail reads, the month summary, the day view or the reminders. Single throws when a title is
 * listed twice, so every test uses titles of its own.
 */
using System;
using System.Linq;
using CalendarService;
using CalendarService.DTO;
using CalendarService.Filter;
using Xunit;

namespace BusinessCalendarApp.Tests
{
    /// <summary>
    /// The calendar jobs through the client's classes, in local time as the windows give it:
    /// appointments, tasks, the month summary, the day view and the reminders.
    /// </summary>
    [Collection("Service")]
    public class CalendarJobTests
    {
        public CalendarJobTests()
        {
            // This runs before every test. Me and both helpers depend on this session's current
            // user.
            CurrentSession.Login("admin", CryptoHelper.ComputeMd5Hash("admin"));
        }

        private static UserRefDTO Me()
        {
            // Matches the logged-in user's id against the directory. Single throws unless exactly
            // one entry matches.
            return UserDirectory.GetUsers().Single(u => u.Id == CurrentSession.GetCurrentUser().Id);
        }

        /// <summary>
        /// As AppointmentDetailWindow saves a new appointment for the current user.
        /// </summary>
        private static AppointmentDTO NewAppointment(string title, DateTime start)
        {
            // Every lookup takes the first value listed. The end is 30 minutes after the start,
            // and the current user is the one required attendee.
            var appointment = new AppointmentDetailDTO
            {
                Id = -1, Title = title, DueDateTime = start, EndDateTime = start.AddMinutes(30),
                AppointmentType = AppointmentService.GetAppointmentTypes(false).First(), Priority = AppointmentService.GetPriorities().First(),
                Status = AppointmentService.GetStatuses().First(), Category = AppointmentService.GetCategories(false).First(),
                AssignedTo = new[] { new AppointmentAssignmentDTO { AssignedTo = Me(), IsRequired = true } }
            };
            // The start and end are passed again alongside the DTO.
            AppointmentService.EditAppointment(appointment, appointment.DueDateTime, appointment.EndDateTime);
            // The saved appointment is found by its title in GetUserAppointments to get its id.
            return AppointmentService.GetUserAppointments().Single(a => a.Title == title);
        }

        /// <summary>
        /// As TaskDetailWindow saves a new task for the current user.
        /// </summary>
        private static TaskDTO NewTask(string title, DateTime due)
        {
            var task = new TaskDetailDTO
            {
                Id = -1, Title = title, DueDateTime = due, AssignedTo = Me(),
                Priority = TaskService.GetTaskPriorities().First(), TaskType = TaskService.GetTaskTypes(false).First(),
                Status = TaskService.GetTaskStatuses().First(s => s.Level == Constants.TaskNewLevel)
            };
            // The due time is passed again alongside the DTO.
            TaskService.SaveTask(task, due);
            return TaskService.GetAll().Single(t => t.Title == title);
        }

        [Fact]
        public void AnAppointmentIsSavedListedAnsweredAndDeletedThroughAppointmentService()
        {
            DateTime start = DateTime.Today.AddDays(2).AddHours(10);
            AppointmentDTO listed = NewAppointment("Audit", start);
            AppointmentDetailDTO stored = AppointmentService.GetAppointmentDetail(listed.Id);
            // Both times must come back unchanged in local time. A start two days from today at
            // 10:00 lists as 10:00 and reads back with an end of 10:30.
            Assert.Equal(new[] { start, start.AddMinutes(30) }, new[] { listed.DueDateTime, stored.EndDateTime });
            // The colour stored on the category must equal the one GetCategoryColour returns for
            // its id.
            Assert.Equal(stored.Category.AppointmentColour, AppointmentService.GetCategoryColour(stored.Category.AppointmentCategoryId));

            AppointmentAssignmentDTO answer = stored.AssignedTo.Single();
            // The answer is set on the attendee's own assignment and saved through
            // EditAppointmentAssignment, not through EditAppointment.
            answer.AcceptanceType = AppointmentService.GetAcceptanceTypes().First();
            AppointmentService.EditAppointmentAssignment(answer);
            Assert.Equal(answer.AcceptanceType.AcceptanceTypeId, AppointmentService.GetAppointmentDetail(listed.Id).AssignedTo.Single().AcceptanceType.AcceptanceTypeId);

            AppointmentService.DeleteAppointment(stored);
            // After DeleteAppointment the id is gone from the user's list.
            Assert.DoesNotContain(AppointmentService.GetUserAppointments(), a => a.Id == listed.Id);
        }

        [Fact]
        public void ATaskIsSavedListedUpdatedAndArchivedThroughTaskService()
        {
            DateTime due = DateTime.Today.AddDays(3).AddHours(9);
            TaskDTO listed = NewTask("Stocktake", due);
            Assert.Equal(due, listed.DueDateTime);

            TaskStatus done = TaskService.GetTaskStatuses().First(s => s.Level == Constants.TaskCompletedLevel);
            // One call sets both the completed status and the comment.
            TaskService.UpdateTaskStatus(listed.Id, done, "Counted");
            TaskDetailDTO stored = TaskService.GetTasksById(listed.Id);
            // Changing the status must leave the due time as it was.
            Assert.Equal(new object[] { due, done.StatusId, "Counted" }, new object[] { stored.DueDateTime, stored.Status.StatusId, stored.Comments });

            TaskService.DeleteTask(stored);
            // DeleteTask removes the task from GetAll and puts it in GetArchived, so both are
            // checked.
            Assert.DoesNotContain(TaskService.GetAll(), t => t.Id == listed.Id);
            Assert.Contains(TaskService.GetArchived(), t => t.Id == listed.Id);
        }

        [Fact]
        public void TheMonthSummaryAndTheDayViewShowADaysItemsThroughCalendarQueryService()
        {
            DateTime day = DateTime.Today.AddDays(5);
            NewAppointment("Fair", day.AddHours(11));
            // Both records fall on the same day, five days ahead: the appointment at 11:00 and the
            // task at 08:00.
            NewTask("Pack the stand", day.AddHours(8));

            // As MonthViewCache asks: the window's start and end, and today.
            MonthViewSummary[] month = CalendarQueryService.GetMonthViewSummaries(DateTime.Today, DateTime.Today.AddDays(35), DateTime.Today);
            // The range runs from today to today plus 35 days, so it covers day five. Count is
            // only required to be at least 1, since other records may fall on that day.
            Assert.Contains(month, s => s.EntityType == "Appointment" && s.DueDateTimeValue.Date == day && s.Count >= 1);
            Assert.Contains(month, s => s.EntityType == "Task" && s.DueDateTimeValue.Date == day && s.Count >= 1);

            // applyUserFilter is set, and the range runs from midnight of the day to midnight of
            // the next.
            DayViewElementDTO[] dayView = CalendarQueryService.GetCalendarDayView(new CalendarDataFilter { applyUserFilter = true, DateRangeStart = day, DateRangeEnd = day.AddDays(1) });
            // Each entry's DueDateStartTime keeps its time of day, such as 11:00 for the
            // appointment.
            Assert.Equal(day.AddHours(11), dayView.Single(e => e.Title == "Fair").DueDateStartTime);
            Assert.Equal(day.AddHours(8), dayView.Single(e => e.Title == "Pack the stand").DueDateStartTime);
        }

        [Fact]
        public void DueItemsAreRemindedUntilDismissed()
        {
            AppointmentDTO appointment = NewAppointment("Call back", DateTime.Now.AddMinutes(10));
            // The appointment is due in 10 minutes and the task in 5, so both fall within the 15
            // minutes the filter below allows.
            TaskDTO task = NewTask("Ring the bank", DateTime.Now.AddMinutes(5));
            // As DayViewCache asks: from today up to a quarter of an hour from now.
            var filter = new CalendarDataFilter { DateRangeStart = DateTime.Today, DateRangeEnd = DateTime.Now.AddMinutes(15) };
            // Exactly these two titles must appear, once each.
            Assert.Equal(2, CalendarQueryService.GetReminderDayView(filter).Count(e => e.Title == "Call back" || e.Title == "Ring the bank"));

            AppointmentService.DismissReminders(new[] { appointment.Id });
            // Appointments and tasks are dismissed through their own services, each by a list of
            // ids.
            TaskService.DismissReminders(new[] { task.Id });

            // Once dismissed, neither item appears in the reminder view any longer, although both
            // are still within the range.
            Assert.DoesNotContain(CalendarQueryService.GetReminderDayView(filter), e => e.Title == "Call back" || e.Title == "Ring the bank");
        }
    }
}
