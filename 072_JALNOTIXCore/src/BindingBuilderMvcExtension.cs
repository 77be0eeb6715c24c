/*
 * Registers an MVC controller type together with the dependencies its constructor needs. The
 * caller's callback binds those dependencies through a private builder, which attaches each one to
 * the controller's TypeBinding as a sub-binding. Only after the callback returns is the controller
 * binding itself added to the outer builder under the controller type.
 */
using System;
using JALNOTIX.Core.Initialization;
using System.Web.Mvc;

namespace JALNOTIX.Core
{
    public static class BindingBuilderMvcExtension
    {
        public static IBindingBuilder Controller<TController>(this IBindingBuilder binder, Action<IBindingBuilder> bind) where TController : Controller
        {
            var binding = new TypeBinding(typeof(TController));
            var controllerBindingBuilder = new ControllerBindingBuilder(binding, binder.ActivatorFactory);

            bind(controllerBindingBuilder);

            binder.Bind(typeof(TController), binding);

            return binder;
        }

        class ControllerBindingBuilder : IBindingBuilder
        {
            private TypeBinding _controllerBinding;

            private IActivatorFactory _activatorFactory;

            public ControllerBindingBuilder(TypeBinding controllerBinding, IActivatorFactory activatorFactory)
            {
                _controllerBinding = controllerBinding;
                _activatorFactory = activatorFactory;
            }

            public virtual IActivatorFactory ActivatorFactory
            {
                get
                {
                    return _activatorFactory;
                }
            }

            public IBindingBuilder Bind(object key, IActivatable binding, Behavior behavior, ActivationMoment moment)
            {
                // A Type key goes to the type overload and a string key to the name overload; any
                // other key becomes a null string.
                var ctorBinder = key is Type ? new ParamConstructorBinder((Type)key) : new ParamConstructorBinder(key as string);
                // The moment argument is not used: every sub-activator is created with
                // ActivationMoment.Demand.
                var act = ActivatorFactory.GetActivator(behavior, ActivationMoment.Demand, binding, null, ctorBinder);

                _controllerBinding.AddSubBinding(act);

                // Returning this lets the callback chain several Bind calls.
                return this;
            }
        }

    }
}
