// Stand-in for Novell.Directory.Ldap (not served by any registry): search results, entries and
// attributes as the Calvanex Auth domain (002) reads them, filled from
// System.DirectoryServices.Protocols search responses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Protocols = System.DirectoryServices.Protocols;

namespace Novell.Directory.Ldap
{
    public interface ILdapSearchResults : IAsyncEnumerable<LdapEntry>
    {
        LdapControl[] ResponseControls { get; }
    }

    internal class LdapSearchResults : ILdapSearchResults
    {
        private readonly IReadOnlyList<LdapEntry> _entries;
        private readonly LdapException _resultError;

        public LdapSearchResults(IReadOnlyList<LdapEntry> entries, LdapControl[] responseControls, LdapException resultError)
        {
            _entries = entries;
            ResponseControls = responseControls;
            _resultError = resultError;
        }

        public LdapControl[] ResponseControls { get; }

        public async IAsyncEnumerator<LdapEntry> GetAsyncEnumerator(CancellationToken cancellationToken = default)
        {
            foreach (var entry in _entries)
            {
                cancellationToken.ThrowIfCancellationRequested();
                yield return entry;
            }

            if (_resultError != null)
            {
                throw _resultError;
            }
        }
    }

    /// <summary>
    /// Empty in this stub, unlike the library's LdapControl, which carries an OID, a criticality
    /// flag and a value.
    /// </summary>
    public class LdapControl
    {
    }

    public class LdapEntry
    {
        private readonly LdapAttributeSet _attributes;

        private LdapEntry(string dn, LdapAttributeSet attributes)
        {
            Dn = dn;
            _attributes = attributes;
        }

        public string Dn { get; }

        /// <summary>
        /// Null when the entry has no attribute of that name (names are matched ignoring case).
        /// </summary>
        public LdapAttribute GetAttribute(string attrName)
        {
            return attrName != null && _attributes.TryGetValue(attrName, out var attribute) ? attribute : null;
        }

        public LdapAttributeSet GetAttributeSet()
        {
            return _attributes;
        }

        internal static LdapEntry From(Protocols.SearchResultEntry entry)
        {
            var set = new LdapAttributeSet();
            foreach (Protocols.DirectoryAttribute attribute in entry.Attributes.Values)
            {
                var values = attribute.Count == 0
                    ? Array.Empty<byte[]>()
                    : (byte[][])attribute.GetValues(typeof(byte[]));
                set[attribute.Name] = new LdapAttribute(attribute.Name, values);
            }

            return new LdapEntry(entry.DistinguishedName, set);
        }
    }

    /// <summary>
    /// The attributes of one entry by name; names are matched ignoring case.
    /// </summary>
    public class LdapAttributeSet : IEnumerable<LdapAttribute>
    {
        private readonly Dictionary<string, LdapAttribute> _attributes = new Dictionary<string, LdapAttribute>(StringComparer.OrdinalIgnoreCase);

        internal LdapAttribute this[string name]
        {
            set => _attributes[name] = value;
        }

        public bool ContainsKey(string attrName)
        {
            return attrName != null && _attributes.ContainsKey(attrName);
        }

        internal bool TryGetValue(string attrName, out LdapAttribute attribute)
        {
            return _attributes.TryGetValue(attrName, out attribute);
        }

        public IEnumerator<LdapAttribute> GetEnumerator()
        {
            return _attributes.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// One attribute with its values as raw bytes; string forms are the values read as UTF-8.
    /// </summary>
    public class LdapAttribute
    {
        private readonly byte[][] _values;

        internal LdapAttribute(string name, byte[][] values)
        {
            Name = name;
            _values = values;
        }

        public string Name { get; }

        public string StringValue => _values.Length == 0 ? null : Encoding.UTF8.GetString(_values[0]);

        public string[] StringValueArray => _values.Select(v => Encoding.UTF8.GetString(v)).ToArray();

        public byte[] ByteValue => _values.Length == 0 ? null : (byte[])_values[0].Clone();

        public byte[][] ByteValueArray => _values.Select(v => (byte[])v.Clone()).ToArray();
    }
}
