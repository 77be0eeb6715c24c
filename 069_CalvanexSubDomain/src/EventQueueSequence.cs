/*
 * Event sequence counter: InitAsync loads the stored maximum, then each atomic Increment returns
 * the next value, the first being max + 1.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Calvanex.Sub.Domain.Repositories;

namespace Calvanex.Sub.Domain
{
    public static class EventQueueSequence
    {
        private static long _seq;

        public static long Increment() 
            => Interlocked.Increment(ref _seq);

        public static async Task InitAsync(IEventRepository repository)
            => _seq = await repository.FetchMaxSequenceAsync();
    }
}
