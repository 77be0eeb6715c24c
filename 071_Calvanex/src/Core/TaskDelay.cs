using System.Threading.Tasks;

namespace Calvanex.Core
{
    /// <summary>
    /// A task that completes after the given number of milliseconds.
    /// </summary>
    public static class TaskDelay
    {
        public static Task Delay(int milliseconds)
        {
            return Task.Delay(milliseconds);
        }
    }
}
