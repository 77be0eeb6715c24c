/*
 * Wraps an in-memory sequence as a member provider and answers lookups by scanning it; Randomize
 * returns a view over the same sequence that shuffles it with a fixed seed each time it is
 * enumerated.
 */
using System;
using System.Linq;

namespace Calvanex.Courses
{
    public class EnumerableProvider<T> : ICourseMemberProvider<T> where T : class, IUnique
    {
        private System.Collections.Generic.IEnumerable<T> _source;
        int? _randSeed;

        public EnumerableProvider(System.Collections.Generic.IEnumerable<T> source)
        {
            _source = source;
        }

        public virtual T GetById(Guid guid)
        {
            // First element with a matching Id, or null.
            return _source.FirstOrDefault(u => u.Id == guid);
        }

        public virtual T GetAtIndex(int index)
        {
            // Indexes through GetEnumerator, so a randomized provider indexes into its shuffled
            // order; an index past the end gives null.
            return this.ElementAtOrDefault(index);
        }

        public ICourseMemberProvider<T> Randomize(int seed)
        {
            var provider = new EnumerableProvider<T>(_source);
            provider._randSeed = seed;
            return provider;
        }

        public virtual System.Collections.Generic.IEnumerator<T> GetEnumerator()
        {
            var source = _source;
            if (_randSeed != null)
            {
                var rand = new Random(_randSeed.Value);
                // A new Random from the stored seed on every enumeration gives the same order each
                // time, as long as the source is unchanged.
                source = source.OrderBy(s => rand.Next());
            }
            return source.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public virtual int Count
        {
            // Counts by enumerating the whole source on every call.
            get { return _source.Count(); }
        }


        public virtual bool Contains(Guid guid)
        {
            return _source.Any(o => o.Id.Equals(guid));
        }
    }
}
