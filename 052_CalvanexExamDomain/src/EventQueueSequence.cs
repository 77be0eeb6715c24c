/*
 * Process-wide counter that hands out event sequence numbers atomically, continuing from the
 * highest sequence value the event repository has stored.
 */
using System.Threading;
using System.Threading.Tasks;
using Calvanex.Exam.Domain.Repositories;

namespace Calvanex.Exam.Domain
{
    public static class EventQueueSequence
    {
        private static long _seq;

        public static long Increment()
        {
            return Interlocked.Increment(ref _seq);
        }

        /// <summary>
        /// Call once before any Increment, so that new numbers follow the stored maximum instead of
        /// restarting from zero.
        /// </summary>
        public static async Task InitAsync(IEventRepository repository)
        {
            _seq = await repository.FetchMaxSequenceAsync();
        }
    }
}
