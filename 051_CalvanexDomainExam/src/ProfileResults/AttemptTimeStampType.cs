/*
 * Ways of choosing an attempt's time stamp. Default is zero.
 */
namespace Calvanex.Domain.Exam.ProfileResults
{
    public enum AttemptTimeStampType
    {
        Default,
        SaveLastAttemptTime,
        SaveСoncreteTime,
        MINByAttempts,
        MINByEventTimeStamp
    }
}
