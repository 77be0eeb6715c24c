/*
 * Date helpers for notifications: formatting with localized month names, parsing with the
 * configured format, and the overdue test.
 */
using System;
using Rendarel.Notifications.Email.Contracts;
using I18N = Calvanex.Notification.Email.Scheduler.I18N;

namespace Calvanex.Notification.Email.Scheduler.EmailBuilders.Helpers
{
    public class EmailHelpers
    {
        public static string GetFormatedDate(DateTime date)
        {
            var months = I18N.Email.Months.Split(',');
            // Months must list at least twelve comma-separated names, because month 1 maps to
            // index 0.
            return string.Format(I18N.Email.NextDate, date.Day, months[date.Month - 1], date.Year);
        }

        public static DateTime GetDateFromString(string date)
        {
            var format = Properties.Settings.Default.DateFormat;
            // A null provider uses the current culture; input that does not match the format
            // throws FormatException.
            return DateTime.ParseExact(date, format, null);
        }

        public static bool GetIsOverdue(DateTime nextDate, EmailNotificationSmtpSettings settings)
        {
            var date = DateTime.Now;
            // Overdue only inside a window. With Overdue = 3, a date 1 to 3 days before today is
            // overdue, 4 days before is not, and today or later never is; Overdue of 0 or less
            // turns the test off.
            if (settings.Overdue > 0 && nextDate.Date < date.Date)
            {
                return (nextDate.Date >= date.Subtract(new TimeSpan(settings.Overdue, 0, 0, 0)).Date);
            }
            return false;
        }
    }
}
