/*
 * Job contract whose Execute returns a TResult.
 */
namespace JALNOTIX.Core.Jobs
{
    public interface ICalvanexJob<TResult>
    {
        TResult Execute();
    }
}
