/*
 * Two-valued outcome of sending a file: Success 0, Failed 1.
 */
namespace Calvanex.Domain.Exam.NHibernate.Events
{
    public enum SendHttpFileStatus
    {
        Success = 0,
        Failed = 1
    }
}
