/*
 * One exam row: name, type, next date, optional cause, and an overdue flag that switches on red
 * styling.
 */
using System;

namespace Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Content
{
    public class Exam
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public DateTime NextDate { get; set; }

        public string Cause { get; set; }

        public bool IsOverdue { get; set; }
    }
}
