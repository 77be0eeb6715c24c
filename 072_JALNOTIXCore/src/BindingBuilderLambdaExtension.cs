/*
 * Overloads that let a binding be supplied as a delegate. Each wraps the delegate in a
 * LambdaBinding and hands it to the builder's core Bind, keyed by a type or by a name. Unless
 * given, behavior is Default and activation happens on demand.
 */
using System;
using JALNOTIX.Core.Initialization;

namespace JALNOTIX.Core
{
    public static class BindingBuilderLambdaExtension
    {
        public static IBindingBuilder Bind<TReturned>(
            this IBindingBuilder binder,
            Type baseType,
            Func<TReturned> activate,
            Behavior behavior = Behavior.Default, ActivationMoment activationMoment = ActivationMoment.Demand)
        {
            return binder.Bind(baseType, new LambdaBinding<TReturned>(activate), behavior, activationMoment);
        }

        public static IBindingBuilder Bind<TReturned>(
            this IBindingBuilder binder,
            string bindingName,
            Func<TReturned> activate,
            Behavior behavior = Behavior.Default, ActivationMoment activationMoment = ActivationMoment.Demand)
        {
            return binder.Bind(bindingName, new LambdaBinding<TReturned>(activate), behavior, activationMoment);
        }

        public static IBindingBuilder Bind<T>(
            this IBindingBuilder binder,
            Func<T> activate,
            Behavior behavior = Behavior.Default, ActivationMoment activationMoment = ActivationMoment.Demand)
        {
            // The key is T itself, so Bind<Foo>(() => new Foo()) registers under typeof(Foo).
            return Bind<T>(binder, typeof(T), activate, behavior, activationMoment);
        }

        public static IBindingBuilder Bind<T>(this IBindingBuilder binder, IInitializer other)
        {
            // The delegate defers to the other initializer, so T is resolved there when this
            // binding activates, not now; behavior and moment are not passed.
            return binder.Bind(
                typeof(T),
                new LambdaBinding<T>(() =>
                    {
                        return other.Resolve<T>();
                    }));
        }
    }
}
