/*
 * Runner with a single parameterless Run method.
 */
namespace JALNOTIX.Core.Jobs
{
    public interface ICalvanexJobRunner
    {
        void Run();
    }
}
