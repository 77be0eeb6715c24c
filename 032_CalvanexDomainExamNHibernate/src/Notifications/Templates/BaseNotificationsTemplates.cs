using Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing;
using Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions;

namespace Calvanex.Domain.Exam.NHibernate.Notifications.Templates
{
    /// <summary>
    /// Представляет собой общий класс, представляющий информацию об общем наборе шаблонов email-уведомлений.
    /// </summary>
    public abstract class BaseNotificationsTemplates
    {
        /// <summary>
        /// Resolves every "if-calvanex" block. Each pass starts at the current marker, because the
        /// rewrite may place new text there. The loop ends only when the processor has removed or
        /// changed the marker at that index.
        /// </summary>
        public string Preprocess(string notificationTemplate, INotificationTemplateFunction function)
        {
            var index = 0;
            var processor = new NotificationTemplatePreprocessorIfOperator(function);
            while ((index = notificationTemplate.IndexOf("if-calvanex", index, System.StringComparison.Ordinal)) != -1)
            {
                notificationTemplate = processor.Preprocess(notificationTemplate, index);
            }

            return notificationTemplate;
        }
    }
}
