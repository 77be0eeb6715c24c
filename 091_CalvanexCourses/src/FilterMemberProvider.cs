/*
 * Narrows another member provider to a given list of GUIDs. Each member is resolved through the
 * inner provider's GetById only when it is first asked for, and is kept afterwards. Tickets and
 * topics use it to expose just the questions, documents and other parts they list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Courses
{
    public class FilterMemberProvider<TMember> : ICourseMemberProvider<TMember>
        where TMember: class, IUnique
    {
        Dictionary<Guid, Lazy<TMember>> _objects;
        Guid[] _guids;

        private FilterMemberProvider(Dictionary<Guid, Lazy<TMember>> objects, Guid[] guids)
        {
            _objects = objects;
            _guids = guids;
        }

        public FilterMemberProvider(ICourseMemberProvider<TMember> provider, IEnumerable<Guid> only)
        {
            // Duplicate GUIDs in only make ToDictionary throw; a GUID the inner provider does not
            // know resolves to null when read rather than failing here.
            _objects = only.ToDictionary(k => k, v => new Lazy<TMember>(() => provider.GetById(v)));
            _guids = only.ToArray();
        }

        public virtual ICourseMemberProvider<TMember> Randomize(int seed)
        {
            var rand = new Random(seed);
            // Same-seed shuffle as in CourseMemberProvider: both orderings draw the same random
            // sequence, and the Lazy objects are shared, so loaded members stay loaded.
            var objects = _objects.OrderBy(o => rand.Next()).ToDictionary(k => k.Key, v => v.Value);
            rand = new Random(seed);
            var keys = _guids.OrderBy(o => rand.Next()).ToArray();
            return new FilterMemberProvider<TMember>(objects, keys);
        }

        public virtual int Count
        {
            // Counts the listed GUIDs, whether or not the inner provider can resolve them.
            get { return _guids.Length; }
        }

        public virtual bool Contains(Guid guid)
        {
            return _guids.Any(k => k.Equals(guid));
        }

        public virtual TMember GetById(Guid guid)
        {
            Lazy<TMember> obj;
            return (_objects.TryGetValue(guid, out obj)) ? obj.Value : default(TMember);
        }

        public virtual TMember GetAtIndex(int index)
        {
            // The index follows the GUID list order; an index at or past Count gives null.
            if (index >= _objects.Count)
                return default(TMember);
            return _objects[_guids[index]].Value;
        }

        public System.Collections.Generic.IEnumerator<TMember> GetEnumerator()
        {
            return _objects.Values.Select(o => o.Value).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
