/*
 * Job that can also be suspended and resumed.
 */
namespace JALNOTIX.Core.Jobs
{
    public interface IResumableCalvanexJob<TResult> : ICalvanexJob<TResult>
    {
        void Resume();

        void Suspend();
    }
}
