/*
 * Gives one shared instance per HTTP request by caching the first activation result in the
 * request's Items collection.
 */
using System;
using System.Web;

namespace JALNOTIX.Core.Initialization
{
    public class SingletonPerHttpRequestActivator
        : ActivatorBase
    {
        #region Field(s)

        private IActivatable _activatable;
        private string _objectKey;

        #endregion Field(s)

        #region Constructor(s)

        public SingletonPerHttpRequestActivator(IActivatable activatable, ISubBinder subBinder, IConstructorBinder ctorBinder, ActivationMoment moment)
            : base(subBinder, ctorBinder, moment)
        {
            _activatable = activatable;

            // A new GUID per activator instance gives each activator its own slot in Items.
            _objectKey = Guid.NewGuid().ToString();
        }

        #endregion Constructor(s)

        #region Method(s)

        public override object Activate()
        {
            // Outside a request there is no Items store, so activation is refused.
            if (HttpContext.Current == null)
            {
                throw new InvalidOperationException("Out of HttpContext");
            }

            // The lock keeps concurrent callers in one request from creating two instances.
            lock (HttpContext.Current.Items.SyncRoot)
            {
                object value = HttpContext.Current.Items[_objectKey];
                // A null result is not cached, so activation runs again on the next call.
                if (value == null)
                {
                    value = _activatable.Activate();
                    HttpContext.Current.Items[_objectKey] = value;
                }

                return (value);
            }
        }

        #endregion Method(s)
    }
}
