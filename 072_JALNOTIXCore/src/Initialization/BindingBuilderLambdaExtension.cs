/*
 * Adds overloads to IBindingBuilder that register a factory delegate, wrapped in LambdaBinding,
 * under a type or a binding name. The type-keyed generic form defaults the key to the delegate's
 * return type, and all forms default to default behavior and on-demand activation.
 */
using System;

namespace JALNOTIX.Core.Initialization
{
    public static class BindingBuilderLambdaExtension
    {
        public static IBindingBuilder Bind<TReturned>(this IBindingBuilder binder, Type baseType, Func<TReturned> activate, Behavior behavior = Behavior.Default, ActivationMoment activationMoment = ActivationMoment.Demand)
        { 
            return binder.Bind(baseType, new LambdaBinding<TReturned>(activate), behavior, activationMoment);
        }

        public static IBindingBuilder Bind<TReturned>(this IBindingBuilder binder, string bindingName, Func<TReturned> activate, Behavior behavior = Behavior.Default, ActivationMoment activationMoment = ActivationMoment.Demand)
        {
            return binder.Bind(bindingName, new LambdaBinding<TReturned>(activate), behavior, activationMoment);
        }

        /// <summary>
        /// Keys the binding by typeof(T), e.g. Bind(() =&gt; new Foo()) registers under Foo.
        /// </summary>
        public static IBindingBuilder Bind<T>(this IBindingBuilder binder, Func<T> activate, Behavior behavior = Behavior.Default, ActivationMoment activationMoment = ActivationMoment.Demand)
        {
            return Bind<T>(binder, typeof(T), activate, behavior, activationMoment);
        }

        /// <summary>
        /// Forwards to another initializer: the delegate calls other.Resolve&lt;T&gt;() each time
        /// this binding is activated, with default behavior and on-demand activation.
        /// </summary>
        public static IBindingBuilder Bind<T>(this IBindingBuilder binder, IInitializer other)
        {
            return binder.Bind<T>(delegate { return other.Resolve<T>(); });
        }
    }
}
