/*
 * Tracks the current stage of the application lifecycle and runs handlers registered for a
 * particular stage. The Notify methods move CurrentMoment forward and raise MomentChanged only
 * when the moment actually changes. Handlers are wrapped so that each fires only for its own
 * moment, and one attached for a moment that is already current also runs at once. A non-null
 * unique key lets a later registration replace an earlier one for the same moment.
 */
using System;
using System.Collections.Generic;

namespace JALNOTIX.Core.Initialization
{
    public static class LifeCycleMonitor
    {
        #region Field(s)

        /// <summary>
        /// Holds only the handlers registered with a unique key, so they can be detached when
        /// replaced.
        /// </summary>
        private static IDictionary<HandlersKey, Action<LifeCycleMoment>> _handlers;

        #endregion Field(s)

        #region Constructor(s)

        static LifeCycleMonitor()
        {
            _handlers = new Dictionary<HandlersKey, Action<LifeCycleMoment>>();
        }

        #endregion Constructor(s)

        #region Public Propert(y/ies)

        public static LifeCycleMoment CurrentMoment { get; private set; }

        #endregion Public Propert(y/ies)

        #region Event(s)

        internal static event Action<LifeCycleMoment> MomentChanged;

        #endregion Event(s)

        #region Method(s)

        private static void OnMomentChanged(LifeCycleMoment moment)
        {
            // Repeating the current moment is ignored, so handlers do not fire twice for one
            // moment.
            if (CurrentMoment == moment)
            {
                return;
            }

            CurrentMoment = moment;

            if (MomentChanged != null)
            {
                MomentChanged(moment);
            }
        }

        internal static void AttachSingleEvent(LifeCycleMoment moment, object uniqueKey, Action<LifeCycleMoment> action)
        {
            // Every moment change reaches the wrapper, but the wrapper forwards only the moment it
            // was registered for.
            var newAction =
                new Action<LifeCycleMoment>
                (
                    m =>
                    {
                        if (m == moment)
                        {
                            action(moment);
                        }
                    }
                );

            if (uniqueKey != null)
            {
                HandlersKey key = new HandlersKey { Moment = moment, UniqueKey = uniqueKey };
                Action<LifeCycleMoment> oldAction;
                // The earlier wrapper for the same moment and key is unsubscribed before the new
                // one is stored.
                if (_handlers.TryGetValue(key, out oldAction))
                {
                    MomentChanged -= oldAction;
                }
                _handlers[key] = newAction;
            }

            MomentChanged += newAction;
            // Runs at once when the moment has already been reached, so late registrations are not
            // missed.
            if (moment == CurrentMoment)
            {
                action(moment);
            }
        }

        internal static void AttachEvent(LifeCycleMoment moment, Action<LifeCycleMoment> action)
        {
            // With no unique key, each call adds another handler, and nothing can remove it later.
            AttachSingleEvent(moment, null, action);
        }

        internal static void NotifyModuleRun()
        {
            OnMomentChanged(LifeCycleMoment.ModuleRun);
        }
        internal static void NotifyHttpApplicationStart()
        {
            OnMomentChanged(LifeCycleMoment.HttpApplicationStart);
        }

        internal static void NotifyHttpApplicationBeginRequest()
        {
            OnMomentChanged(LifeCycleMoment.HttpApplicationBeginRequest);
        }

        internal static void NotifyHttpApplicationEndRequest()
        {
            OnMomentChanged(LifeCycleMoment.HttpApplicationEndRequest);
        }

        #endregion Method(s)

        /// <summary>
        /// Dictionary key; the struct's default equality compares both fields, so UniqueKey is
        /// matched through its own Equals.
        /// </summary>
        private struct HandlersKey
        {
            public object UniqueKey;
            public LifeCycleMoment Moment;
        }
    }
}
