/*
 * Lets a controller type be registered together with its own constructor-parameter bindings.
 * Controller<TController> creates a TypeBinding for the controller and hands the caller a nested
 * builder whose Bind calls attach sub-bindings to that TypeBinding. Only after the callback
 * returns is the controller registered with the outer builder under its type.
 */
using System;
using System.Web.Mvc;

namespace JALNOTIX.Core.Initialization
{
    public static class BindingBuilderMvcExtension
    {
        public static IBindingBuilder Controller<TController>(this IBindingBuilder binder, Action<IBindingBuilder> bind)
            where TController : Controller
        {
            var controllerBinding = new TypeBinding(typeof(TController));
            var controllerBindingBuilder = new ControllerBindingBuilder(controllerBinding, binder.ActivatorFactory);

            // All sub-bindings must be added here, before the controller binding is registered
            // below.
            bind(controllerBindingBuilder);

            binder.Bind(typeof(TController), controllerBinding, Behavior.Default, ActivationMoment.Demand);

            return binder;
        }

        private class ControllerBindingBuilder : IBindingBuilder
        {
            private TypeBinding _controllerBinding;

            private IActivatorFactory _activatorFactory;

            public ControllerBindingBuilder(TypeBinding controllerBinding, IActivatorFactory activatorFactory)
            {
                _controllerBinding = controllerBinding;
                _activatorFactory = activatorFactory;
            }

            public virtual IActivatorFactory ActivatorFactory { get { return _activatorFactory; } }

            public IBindingBuilder Bind(object key, IActivatable binding, Behavior behavior, ActivationMoment moment)
            {
                // A Type key binds a constructor parameter by type and a string key by name; any
                // other key reaches the string constructor as null.
                var constructor = key is Type ? new ParamConstructorBinder((Type)key) : new ParamConstructorBinder(key as string);
                // The requested moment is ignored: sub-bindings are always built for on-demand
                // activation.
                var intermediateAct = ActivatorFactory.GetActivator(behavior, ActivationMoment.Demand, binding, null, constructor);

                _controllerBinding.AddSubBinding(intermediateAct);

                // Returns the nested builder, so chained calls keep adding sub-bindings to the
                // same controller.
                return this;
            }
        }
    }
}
