/*
 * Adds overloads to IBindingBuilder that map a key, either a base type or a binding name, to a
 * concrete type wrapped in TypeBinding. The generic forms funnel into the Type-based ones, which
 * make the single call into the builder's core Bind. Every overload defaults to default behavior
 * and on-demand activation.
 */
using System;

namespace JALNOTIX.Core.Initialization
{
    public static class BindingBuilderTypeExtension
    {
        public static IBindingBuilder Bind(this IBindingBuilder binder, Type baseType, Type targetType, Behavior behavior = Behavior.Default, ActivationMoment activationMoment = ActivationMoment.Demand)
        {
            return binder.Bind(baseType, new TypeBinding(targetType), behavior, activationMoment);
        }

        public static IBindingBuilder Bind(this IBindingBuilder binder, string bindingName, Type targetType, Behavior behavior = Behavior.Default, ActivationMoment activationMoment = ActivationMoment.Demand)
        {
            return binder.Bind(bindingName, new TypeBinding(targetType), behavior, activationMoment);
        }

        public static IBindingBuilder Bind<TTarget>(this IBindingBuilder binder, string bindingName, Behavior behavior = Behavior.Default, ActivationMoment activationMoment = ActivationMoment.Demand)
        {
            return binder.Bind(bindingName, typeof(TTarget), behavior, activationMoment);
        }

        /// <summary>
        /// Example: Bind&lt;IFoo, Foo&gt;() becomes Bind(typeof(IFoo), typeof(Foo)), registering a
        /// TypeBinding for Foo under the key IFoo.
        /// </summary>
        public static IBindingBuilder Bind<TSource, TTarget>(this IBindingBuilder binder, Behavior behavior = Behavior.Default, ActivationMoment activationMoment = ActivationMoment.Demand)
        {
            return binder.Bind(typeof(TSource), typeof(TTarget), behavior, activationMoment);
        }

        /// <summary>
        /// Registers the type with itself as key, so resolving TSelf builds a TSelf.
        /// </summary>
        public static IBindingBuilder BindToSelf<TSelf>(this IBindingBuilder binder, Behavior behavior = Behavior.Default, ActivationMoment activationMoment = ActivationMoment.Demand)
	    {
            return binder.Bind<TSelf, TSelf>(behavior, activationMoment);
	    }
    }
}
