/*
 * Top-level table from key to activator. In the default AppDomain, entries live in this instance's
 * dictionary. In any other domain they go to a static dictionary instead, which every RootBinding
 * in that domain shares because static fields are per AppDomain. Lookups there consult that
 * dictionary before the instance table.
 */
using System;
using System.Collections.Generic;

namespace JALNOTIX.Core.Initialization
{
	public class RootBinding : MarshalByRefObject, IRootBinding
	{
		private IDictionary<object, IBindingActivator> _childBindings;

		public RootBinding()
		{
			this._childBindings = new Dictionary<object, IBindingActivator>();
		}

		public virtual IBindingActivator GetActivator(object key)
		{
			IBindingActivator res;

			if(RootBindingCrossAppdomainHandler.TryGetManualBindedActivator(key, out res))
			{
				return res;
			}

			return this._childBindings.TryGetValue(key, out res) ? res : null;
		}

		public void SetTopLevelBinding(object key, IBindingActivator activator)
		{
			// Setting the same key again replaces the earlier activator.
			if(AppDomain.CurrentDomain.IsDefaultAppDomain())
			{
				this._childBindings[key] = activator;
			}
			else
			{
				RootBindingCrossAppdomainHandler.SetManualBinding(key, activator);
			}
		}

		private static class RootBindingCrossAppdomainHandler
		{
			internal static IDictionary<object, IBindingActivator> ManualBindings { get; private set; }

			static RootBindingCrossAppdomainHandler()
			{
				ManualBindings = new Dictionary<object, IBindingActivator>();
			}

			public static void SetManualBinding(object key, IBindingActivator activator)
			{
				ManualBindings[key] = activator;
			}

			public static bool TryGetManualBindedActivator(object key, out IBindingActivator bindingActivator)
			{
				bindingActivator = null;
				// This is always false in the default domain, so there only the instance
				// dictionary answers.
				return !AppDomain.CurrentDomain.IsDefaultAppDomain() && ManualBindings.TryGetValue(key, out bindingActivator);
			}
		}
	}
}
