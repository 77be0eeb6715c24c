/*
 * Evaluates a named template function over string arguments to a bool.
 */
namespace Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing
{
    public interface INotificationTemplateFunction
    {
        bool Execute(string funcName, params string[] @params);
    }
}
