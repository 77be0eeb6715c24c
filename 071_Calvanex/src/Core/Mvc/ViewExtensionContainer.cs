/*
 * Holds ViewUserControl extensions and renders them into the current view context. Aliases without
 * '/' go to the base container; path aliases are resolved against the precompiled view table.
 */
using Calvanex.Core.Extensibility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;

namespace Calvanex.Core.Mvc
{
    public class ViewExtensionContainer : ExtensionContainer<ViewUserControl>, IRenderable
    {
        public override ViewUserControl CreateExtension(string alias, JALNOTIX.Core.IModule module)
        {
            if (alias.IndexOf('/') == -1)
                return base.CreateExtension(alias, module);

            // hack for aliases that referring to embedded resources
            if (alias.StartsWith("/Views/Private"))
            {
                // Dots before the extension become underscores and the module name, with its dots
                // turned into slashes, is prefixed: module A.B with alias /Views/Private/x.y.ascx
                // gives /A/B/Views/Private/x_y.ascx.
                var parts = alias.Split('.');
                alias = string.Join(".", new string[] { 
                    string.Join("_", parts.Take(parts.Length-1).ToArray()),
                    parts.Last() });
                alias = string.Format("/{0}{1}", module.Context.Name.Replace('.', '/'), alias);
            }

            Type viewType;
            if (!CalvanexApplication.PrecompiledData.TryGetValue(alias, out viewType))
                throw new InvalidOperationException("Partial View wasn't found: " + alias);

            // Created directly with Activator rather than through the dependency resolver; an
            // unknown alias throws before this point.
            return (ViewUserControl)Activator.CreateInstance(viewType);
        }

        public virtual void RenderExtension(ViewContext context, ViewUserControl extension)
        {
            extension.RenderView(context);
        }

        #region IRenderable Members

        public virtual void Render(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection, IDictionary<string, object> args)
        {
            // Each item renders in Items order with the same view context.
            foreach (var item in Items)
            {
                RenderExtension(context, item);
            }
        }

        #endregion
    }
}
