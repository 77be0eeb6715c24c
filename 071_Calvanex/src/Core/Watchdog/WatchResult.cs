/*
 * Holds the outcome of one watchdog pass: whether any node restarted successfully.
 */
namespace Calvanex.Core.Watchdog
{
    public class WatchResult
    {
        public bool RestartSucceeded { get; set; }
    }
}
