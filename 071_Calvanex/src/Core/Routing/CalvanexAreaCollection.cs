/*
 * Wraps a dictionary of CalvanexArea objects keyed by name, ignoring case under invariant culture,
 * so "Admin" and "admin" name the same area. Reading the indexer for an unknown name creates and
 * stores an area. The Add overloads that take a name, and the indexer setter, replace a null value
 * with a fresh area of that name. The remaining IDictionary members pass straight through to the
 * inner dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Routing;
using System.Collections;

using JALNOTIX.Core;

namespace Calvanex.Core.Routing
{
    public class CalvanexAreaCollection : IDictionary<string, CalvanexArea>
    {
        private IDictionary<string, CalvanexArea> _areas;
        
        public CalvanexAreaCollection()
        {
            _areas = new Dictionary<string, CalvanexArea>(StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Keys the area by its own Context.AreaName. Like the two-argument Add, this replaces any
        /// existing area with that name instead of throwing.
        /// </summary>
        public void Add(CalvanexArea value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            Add(value.Context.AreaName, value);
        }

        public void Add(string name, CalvanexArea value)
        {
            _areas[name] = value ?? new CalvanexArea(name);
        }

        public bool ContainsKey(string key)
        {
            return _areas.ContainsKey(key);
        }

        public bool Remove(string name)
        {
            return _areas.Remove(name);
        }

        public bool TryGetValue(string name, out CalvanexArea area)
        {
            return _areas.TryGetValue(name, out area);
        }

        public CalvanexArea this[string name]
        {
            get
            {
                CalvanexArea area;
                // A missing name is added on read, so a lookup raises Count and later ContainsKey
                // calls return true. Use TryGetValue to probe without side effects.
                if (!_areas.TryGetValue(name, out area))
                {
                    area = new CalvanexArea(name);
                    _areas[name] = area;
                }
                return area;
            }
            set
            {
                _areas[name] = value ?? new CalvanexArea(name);
            }
        }

        public ICollection<string> Keys
        {
            get { return _areas.Keys; }
        }

        public ICollection<CalvanexArea> Values
        {
            get { return _areas.Values; }
        }
        
        public IEnumerator<KeyValuePair<string, CalvanexArea>> GetEnumerator()
        {
            return _areas.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _areas.GetEnumerator();
        }

        #region ICollection<KeyValuePair<string,Area>> Members

        /// <summary>
        /// Unlike the other Add overloads, this passes through unchanged, so a duplicate name
        /// throws ArgumentException and a null area is stored as is.
        /// </summary>
        public void Add(KeyValuePair<string, CalvanexArea> item)
        {
            _areas.Add(item);
        }

        public void Clear()
        {
            _areas.Clear();
        }

        public bool Contains(KeyValuePair<string, CalvanexArea> item)
        {
            return _areas.Contains(item);
        }

        public void CopyTo(KeyValuePair<string, CalvanexArea>[] array, int arrayIndex)
        {
            _areas.CopyTo(array, arrayIndex);
        }

        bool ICollection<KeyValuePair<string, CalvanexArea>>.Remove(KeyValuePair<string, CalvanexArea> item)
        {
            return _areas.Remove(item);
        }

        public int Count
        {
            get { return _areas.Count; }
        }

        /// <summary>
        /// Reports the inner dictionary's flag, which is false for the Dictionary created in the
        /// constructor.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _areas.IsReadOnly; }
        }

        #endregion ICollection<KeyValuePair<string,Area>> Members
    }
}
