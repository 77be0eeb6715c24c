/*
 * Processes a template string from a given start index and returns the result.
 */
namespace Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing
{
    public interface INotificationTemplatePreprocessorOperator
    {
        string Preprocess(string template, int startIndex);
    }
}
