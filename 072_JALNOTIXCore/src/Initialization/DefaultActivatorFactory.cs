/*
 * Builds binding activators from a fixed table that maps each Behavior to an activator
 * constructor: plain, singleton, or singleton per HTTP request. Missing sub- or constructor
 * binders are filled with default implementations before the table entry runs.
 */
using System;
using System.Collections.Generic;

namespace JALNOTIX.Core.Initialization
{
	public class DefaultActivatorFactory : IActivatorFactory
	{
		private IDictionary<
			Behavior,
			Func<IActivatable, ISubBinder, IConstructorBinder, ActivationMoment, IBindingActivator>> _map;

		public DefaultActivatorFactory()
		{
			this._map = new Dictionary<Behavior, Func<IActivatable, ISubBinder, IConstructorBinder, ActivationMoment, IBindingActivator>>
			{   
				{ Behavior.Default, (ba, sb, cb, am) => new DefaultActivator(ba, sb, cb) },   
				{ Behavior.Singleton, (ba, sb, cb, am) => new SingletonActivator(ba, sb, cb, am) },
				{ Behavior.SingletonByHttpContext, (ba, sb, cb, am) => new SingletonPerHttpRequestActivator(ba, sb, cb, am) }
			};    
		}

		public virtual IBindingActivator GetDefaultActivator(ActivationMoment moment, IActivatable activatable, ISubBinder subBinder, IConstructorBinder ctorBinder)
		{
			return this.GetActivator(Behavior.Default, moment, activatable, subBinder, ctorBinder);
		}

		public virtual IBindingActivator GetActivator(Behavior behavior, ActivationMoment moment, IActivatable activatable, ISubBinder subBinder, IConstructorBinder ctorBinder)
		{
			// A Behavior not in the table makes the dictionary indexer throw KeyNotFoundException.
			// DefaultActivator receives the moment but does not use it.
			return this._map[behavior](activatable, subBinder ?? new DefaultSubBinder(), ctorBinder ?? new DefaultConstructorBinder(), moment);
		}
	}
}
