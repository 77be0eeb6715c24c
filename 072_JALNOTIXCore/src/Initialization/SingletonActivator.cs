/*
 * Creates the instance on the first Activate call and returns that same object afterwards; Lazy's
 * default mode lets only one thread run the activation.
 */
using System;

namespace JALNOTIX.Core.Initialization
{
	public class SingletonActivator : ActivatorBase
	{
		private Lazy<object> _instance;

		public SingletonActivator(IActivatable activatable, ISubBinder subBinder, IConstructorBinder ctorBinder, ActivationMoment moment)
			: base(subBinder, ctorBinder, moment)
		{
			this._instance = new Lazy<object>(() =>
			{
				return activatable.Activate();
			});
		}

		public override object Activate()
		{
			return this._instance.Value;
		}
	}
}
