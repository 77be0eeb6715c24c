/*
 * Course pass period choices: All, PassToEndMonth and PassToEndYear.
 */
namespace Calvanex.Domain.Exam.NHibernate.Profiles
{
    public enum PeriodPassCourse : int
    {
        All = 0,
        PassToEndMonth = 1,
        PassToEndYear = 2,
    }
}
