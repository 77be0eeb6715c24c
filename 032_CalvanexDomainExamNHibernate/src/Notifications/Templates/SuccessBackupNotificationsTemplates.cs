/*
 * Cuts the main part out of a full template text. It takes the text between the begin and end
 * markers, skipping one character after the begin marker and dropping one before the end marker,
 * e.g. a newline on each side.
 */
using System;

namespace Calvanex.Domain.Exam.NHibernate.Notifications.Templates
{
    public class SuccessBackupNotificationsTemplates : BaseNotificationsTemplates
    {
        private const string BeginMainTemplate = "-----BEGIN MAIN TEMPLATE-----";
        private const string EndMainTemplate = "-----END MAIN TEMPLATE-----";

        /// <summary>
        /// Шаблон для резервного копирования базы данных.
        /// </summary>
        public SuccessBackupNotificationsTemplates(string baseTemplate)
        {
            var beginMainIndex = baseTemplate.IndexOf(BeginMainTemplate, StringComparison.Ordinal) + BeginMainTemplate.Length + 1;
            var mainLength = baseTemplate.IndexOf(EndMainTemplate, StringComparison.Ordinal) - beginMainIndex - 1;
            MainTemplate = baseTemplate.Substring(beginMainIndex, mainLength);
        }

        public string MainTemplate { get; set; }
    }
}
