/*
 * Two employee activity scopes: Exam is 0 and Prepare is 1.
 */
namespace Calvanex.Domain.Exam.NHibernate.Auth
{
    public enum EmployeeActivityScope : int
    {
        Exam = 0,
        Prepare = 1,
    }
}
