/*
 * Reads and writes an activation key through getter and setter delegates supplied by the caller,
 * which own the actual storage.
 */
using System;

namespace Calvanex.Core.Security
{
    class LocalActivationKeyAccessor : IActivationKeyAccessor
    {
        private Func<string> _getter;
        private Action<string> _setter;
        
        public LocalActivationKeyAccessor(Func<string> getter, Action<string> setter)
        {
            _getter = getter;
            _setter = setter;
        }

        public string Get()
        {
            return _getter();
        }

        public void Set(string value)
        {
            // Skips the setter when the ordinal comparison finds the key unchanged.
            if (value.Equals(_getter()))
                return;
            _setter(value);
        }
    }
}
