/*
 * Process-wide counter for queue item sequence numbers, seeded from the stored maximum by
 * InitAsync; Increment is atomic, so concurrent callers get distinct values.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Calvanex.Sub.Domain.Repositories;

namespace Calvanex.Sub.Domain
{
    public static class CoursesUpdateQueueItemSequence
    {
        private static long _seq;

        public static long Increment() 
            => Interlocked.Increment(ref _seq);

        public static async Task InitAsync(IFetchMaxCoursesUpdateQueueItemSequenceRepository repository)
            => _seq = await repository.FetchAsync();
    }
}
