/*
 * Renders plugin extension points of the executing module into the current view. Each method
 * requires the module to be a CalvanexModule, looks up the container registered under the
 * extension point name through the module's extender, and throws InvalidOperationException if the
 * module, the container or its expected type is missing. General points must be IRenderable;
 * navigation points must be Navigation, rendered either as main navigation or sub-navigation.
 */
namespace Calvanex.UI.Helpers {
  using System.Collections.Generic;
  using System.Web.Mvc;
  using JALNOTIX.Core;

  using Calvanex.Core;
  using Calvanex.Core.Mvc;
  using Calvanex.Core.Extensibility;

  public static class PlatformExtensions {
    public static void RenderExtensions(this PlatformHelper platform, string extensionPoint) {
      // Same as the overload below with no arguments; that overload replaces null with an empty
      // dictionary.
      RenderExtensions(platform, extensionPoint, null);
    }
    public static void RenderExtensions(this PlatformHelper platform, string extensionPoint, Dictionary<string, object> args) {
      // A null args becomes an empty dictionary, so containers always receive a non-null argument
      // set.
      args = args ?? new Dictionary<string, object>();
      var module = PContext.ExecutingModule as CalvanexModule;
      if (module == null) throw new System.InvalidOperationException("Extensibility allowed only under CalvanexModule");

      var container = module.Plugins.GetExtender().GetContainer(extensionPoint);
      if (container == null) throw new System.InvalidOperationException(string.Format("Container {0} doesn't exist", extensionPoint));

      // The container must implement IRenderable as well; one that exists but is not renderable
      // throws here rather than rendering nothing.
      var renderable = container as IRenderable;
      if (renderable == null) throw new System.InvalidOperationException("Container must be IRenderable");

      renderable.Render(platform.ViewContext, platform.ViewDataContainer, platform.RouteCollection, args);
    }

    public static void RenderSubNavigation(this PlatformHelper platform, string extensionPoint) {
      var module = PContext.ExecutingModule as CalvanexModule;
      if (module == null) throw new System.InvalidOperationException("Extensibility allowed only under CalvanexModule");

      // The "as Navigation" cast merges a missing container and one of another type into one
      // error, as the message says.
      var container = module.Plugins.GetExtender().GetContainer(extensionPoint) as Navigation;
      if (container == null) throw new System.InvalidOperationException(string.Format("Container {0} doesn't exist or not a Navigation", extensionPoint));
      container.RenderSubNavigation(platform.ViewContext, platform.ViewDataContainer, platform.RouteCollection);
    }

    public static void RenderNavigation(this PlatformHelper platform, string extensionPoint) {
      var module = PContext.ExecutingModule as CalvanexModule;
      if (module == null) throw new System.InvalidOperationException("Extensibility allowed only under CalvanexModule");

      var container = module.Plugins.GetExtender().GetContainer(extensionPoint) as Navigation;
      if (container == null) throw new System.InvalidOperationException(string.Format("Container {0} doesn't exist or not a Navigation", extensionPoint));
      // Unlike RenderExtensions, main navigation takes no caller arguments and always gets a fresh
      // empty dictionary.
      container.Render(platform.ViewContext, platform.ViewDataContainer, platform.RouteCollection, new Dictionary<string, object>());
    }
  }
}
