// Stand-in for CalendarSync, the Google sync assembly: the task and appointment records the
// client fills and the sign-in it asks for. Google cannot be reached from here, so the sign-in
// always fails and nothing is sent.
using System;
using System.Collections.Generic;

namespace CalendarSync
{
    public class TaskColl
    {
        public string Title { get; set; }
        public string Desription { get; set; }
        public string Status { get; set; }
        public DateTime? CompletedDate { get; set; }
        public DateTime DueDate { get; set; }
        public string GoogleTaskID { get; set; }
    }

    public class AppointmentColl
    {
        public AppointmentColl()
        {
            AttendeeList = new List<string>();
        }

        public string Title { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public List<string> AttendeeList { get; private set; }
        public string GoogleAppointmentID { get; set; }
    }

    public class GoogleAuth
    {
        public bool GoogleAuthenticate()
        {
            return false;
        }

        public string CreateGoogleTask(TaskColl task)
        {
            throw new InvalidOperationException("Not signed in to Google.");
        }

        public string UpdateGoogleTask(TaskColl task)
        {
            throw new InvalidOperationException("Not signed in to Google.");
        }

        public string CreateGoogleAppointment(AppointmentColl appointment)
        {
            throw new InvalidOperationException("Not signed in to Google.");
        }

        public string UpdateGoogleAppointment(AppointmentColl appointment)
        {
            throw new InvalidOperationException("Not signed in to Google.");
        }
    }
}
