/*
 * Looks up a named extension container from the plugins of the currently executing module and has
 * it render itself into the current view. The lookup runs through PContext.ExecutingModule, then
 * the module's Plugins extender, then GetContainer. RenderExtensions accepts any IRenderable
 * container and passes caller arguments to it. The two navigation helpers require a Navigation
 * container: one renders it in full with no arguments, and the other renders only its
 * sub-navigation.
 */
using System;
using System.Collections.Generic;
using Calvanex.Core;
using Calvanex.Core.Extensibility;
using Calvanex.Core.Mvc;
using JALNOTIX.Core;

namespace Calvanex.UI.Helpers
{
    /// <summary>
    /// Helpers that place plugin-supplied containers into the current view. Each one needs
    /// PContext.ExecutingModule to be a CalvanexModule and throws InvalidOperationException
    /// otherwise.
    /// </summary>
    public static class PlatformExtensions
    {
        /// <summary>
        /// Отрисовывает контейнер точки расширения extensionPoint
        /// </summary>
        /// <param name="extensionPoint">Имя точки расширения</param>
        public static void RenderExtensions(this PlatformHelper platform, string extensionPoint)
        {
            // A null argument dictionary is replaced with an empty one by the overload below, so
            // callers without extra arguments behave the same as callers passing an empty
            // dictionary.
            RenderExtensions(platform, extensionPoint, null);
        }

        public static void RenderExtensions(this PlatformHelper platform, string extensionPoint, Dictionary<string, object> args)
        {
            // Containers receive a non-null dictionary even when the caller passes null.
            args = args ?? new Dictionary<string, object>();
            var module = PContext.ExecutingModule as CalvanexModule;
            if (module == null)
                throw new InvalidOperationException("Extensibility allowed only under CalvanexModule");
            
            // A missing extension point name surfaces as an InvalidOperationException naming the
            // point, not as a null dereference later.
            var container = module.Plugins.GetExtender().GetContainer(extensionPoint);
            if (container == null)
                throw new InvalidOperationException("Container " + extensionPoint + " doesn't exist");

            // Existing containers that cannot render themselves are rejected separately, so the
            // two failures give distinct messages.
            var renderableContainer = container as IRenderable;
            if (renderableContainer == null)
                throw new InvalidOperationException("Container must be IRenderable");

            renderableContainer.Render(platform.ViewContext, platform.ViewDataContainer, platform.RouteCollection, args);
        }

        public static void RenderSubNavigation(this PlatformHelper platform, string extensionPoint)
        {
            var module = PContext.ExecutingModule as CalvanexModule;
            if (module == null)
                throw new InvalidOperationException("Extensibility allowed only under CalvanexModule");

            // The cast to Navigation folds "not found" and "wrong type" into one null check, which
            // is why the message covers both cases.
            var container = module.Plugins.GetExtender().GetContainer(extensionPoint) as Navigation;
            if (container == null)
                throw new InvalidOperationException("Container " + extensionPoint + " doesn't exist or not a Navigation");

            container.RenderSubNavigation(platform.ViewContext, platform.ViewDataContainer, platform.RouteCollection);
        }

        public static void RenderNavigation(this PlatformHelper platform, string extensionPoint)
        {
            var module = PContext.ExecutingModule as CalvanexModule;
            if (module == null)
                throw new InvalidOperationException("Extensibility allowed only under CalvanexModule");

            var container = module.Plugins.GetExtender().GetContainer(extensionPoint) as Navigation;
            if (container == null)
                throw new InvalidOperationException("Container " + extensionPoint + " doesn't exist or not a Navigation");

            // Full navigation is rendered with a fresh empty argument dictionary, so callers
            // cannot pass arguments through this helper.
            container.Render(platform.ViewContext, platform.ViewDataContainer, platform.RouteCollection, new Dictionary<string, object>());
        }
    }
}
