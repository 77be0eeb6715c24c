/*
 * Type-to-type binding shortcuts. Each overload wraps the target type in a TypeBinding and
 * registers it on the builder, keyed by a base type or by a binding name. The generic forms only
 * turn their type parameters into Type values and forward to the two non-generic ones. Behavior
 * defaults to Default and activation to on demand.
 */
using System;
using JALNOTIX.Core.Initialization;

namespace JALNOTIX.Core
{
    public static class BindingBuilderTypeExtension
    {
        public static IBindingBuilder Bind(
            this IBindingBuilder binder,
            Type baseType,
            Type targetType,
            Behavior behavior = Behavior.Default, ActivationMoment activationMoment = ActivationMoment.Demand)
        {
            return binder.Bind(baseType, new TypeBinding(targetType), behavior, activationMoment);
        }

        public static IBindingBuilder Bind(
            this IBindingBuilder binder,
            string bindingName,
            Type targetType,
            Behavior behavior = Behavior.Default, ActivationMoment activationMoment = ActivationMoment.Demand)
        {
            return binder.Bind(bindingName, new TypeBinding(targetType), behavior, activationMoment);
        }

        public static IBindingBuilder Bind<TTarget>(
            this IBindingBuilder binder,
            string bindingName,
            Behavior behavior = Behavior.Default, ActivationMoment activationMoment = ActivationMoment.Demand)
        {
            // Keys the name to TTarget; for example, Bind<Foo>("store") maps "store" to
            // typeof(Foo).
            return Bind(binder, bindingName, typeof(TTarget), behavior, activationMoment);
        }

        public static IBindingBuilder Bind<TSource, TTarget>(
            this IBindingBuilder binder,
            Behavior behavior = Behavior.Default, ActivationMoment activationMoment = ActivationMoment.Demand)
        {
            return Bind(binder, typeof(TSource), typeof(TTarget), behavior, activationMoment);
        }

        public static IBindingBuilder BindToSelf<TSelf>(this IBindingBuilder binder,
            Behavior behavior = Behavior.Default, ActivationMoment activationMoment = ActivationMoment.Demand)
        {
            // Source and target are the same type, so a request for TSelf builds a TSelf.
            return Bind<TSelf, TSelf>(binder, behavior, activationMoment);
        }

    }
}
