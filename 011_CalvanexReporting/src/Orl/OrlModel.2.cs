/*
 * Holds the input for a report run: an optional ProtocolModel and a dictionary of named values.
 * The Values setter discards assignments, so the dictionary created in the constructor is always
 * the one returned.
 */
using System.Collections.Generic;

namespace Calvanex.Reporting.Orl
{
    public class OrlModel
    {
        private IDictionary<string, object> _values;

        public OrlModel()
        {
            _values = new Dictionary<string, object>();
        }

        public OrlModel(ProtocolModel model)
            : this()
        {
            this.ProtocolModel = model;
        }

        public ProtocolModel ProtocolModel { get; private set; }

        public IDictionary<string, object> Values { get { return _values; } set { } }
    }
}
