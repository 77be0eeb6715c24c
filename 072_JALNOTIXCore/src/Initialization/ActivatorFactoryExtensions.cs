using System;

namespace JALNOTIX.Core.Initialization
{
	/// <summary>
	/// The forms in which the kernel asks an activator factory for an activator: behavior first,
	/// then what to activate and when; the behavior may be given by name as in a manifest.
	/// </summary>
	public static class ActivatorFactoryExtensions
	{
		public static IBindingActivator GetActivator(this IActivatorFactory factory, Behavior behavior, IActivatable activatable, ActivationMoment moment, ISubBinder subBinder = null, IConstructorBinder ctorBinder = null)
		{
			return factory.GetActivator(behavior, moment, activatable, subBinder, ctorBinder);
		}

		public static IBindingActivator GetActivator(this IActivatorFactory factory, string behavior, IActivatable activatable, ActivationMoment moment, ISubBinder subBinder, IConstructorBinder ctorBinder)
		{
			return factory.GetActivator((Behavior)Enum.Parse(typeof(Behavior), behavior, true), moment, activatable, subBinder, ctorBinder);
		}
	}
}
