/*
 * Stores string key-value pairs together with an integration state and, when built from a referer,
 * that referer. Callers read and write entries by key and can enumerate every stored pair.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Web.Controllers.Learning
{
    public enum IntegrationContextState
    {
        NoIntegrationCookie,
        NoReferer,
        ContextInvalid,
        InIntegrationContext
    }

    public class IntegrationContext : IEnumerable<KeyValuePair<string, string>>
    {
        private IDictionary<string, string> _data;

        public IntegrationContext()
        {
            // With no referer the context starts as NoIntegrationCookie; the referer constructor
            // then replaces this with InIntegrationContext.
            IntegrationState = IntegrationContextState.NoIntegrationCookie;
            _data = new Dictionary<string, string>();
        }

        public IntegrationContext(Uri referer) : this()
        {
            if (referer == null) throw new ArgumentNullException("referer");

            IntegrationReferer = referer;
            IntegrationState = IntegrationContextState.InIntegrationContext;
        }

        public string this[string key]
        {
            get
            {
                string value;
                // A missing key yields null instead of throwing, but a null key still throws from
                // the dictionary.
                return _data.TryGetValue(key, out value) ? value : null;
            }
            set { _data[key] = value; }
        }

        public Uri IntegrationReferer { get; private set; }

        /// <summary>
        /// The setter is internal, so other code in this assembly can move the state to NoReferer
        /// or ContextInvalid.
        /// </summary>
        public IntegrationContextState IntegrationState { get; internal set; }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return _data.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
