/*
 * Builds study-flow profile exam batch e-mails, one for the employee and one for the responsible
 * person, for a given locale.
 */
namespace Calvanex.Domain.Exam.NHibernate
{
    public interface IStudyFlowEmailNotificationsFactory
    {
        MakeEmailNotificationsResult MakeEmployeeNotification(StudyFlowProfileExamsBatch profileExamsBatch, string local);

        MakeEmailNotificationsResult MakeResponsibleNotification(StudyFlowProfileExamsBatch profileExamsBatch, string local);
    }
}
