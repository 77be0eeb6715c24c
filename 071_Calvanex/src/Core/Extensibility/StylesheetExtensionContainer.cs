/*
 * Renders a stylesheet link for each collected stylesheet extension. Its path becomes a URL
 * through UrlHelper.Content, with the executing module's assembly version inserted before the last
 * ".css".
 */
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Routing;

namespace Calvanex.Core.Extensibility
{
    /// <summary>
    /// Implements an extension container for the 'stylesheet' extension.
    /// </summary>
    public class StylesheetExtensionContainer : ExtensionContainer<StylesheetExtension>, IRenderable
    {
        #region Override

        public override StylesheetExtension CreateExtension(string extensionType, JALNOTIX.Core.IModule module)
        {
            return new StylesheetExtension();
        }

        #endregion
        #region IRenderable Members

        /// <summary>
        /// Set once for the type by the static constructor, from the module that was executing when
        /// the type was first used, so every render in the process uses that version.
        /// </summary>
        static string _version;
        static StylesheetExtensionContainer()
        {
            _version = JALNOTIX.Core.PContext.ExecutingModule.Context.Assembly.GetName().Version.ToString();
        }

        public void Render(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection, IDictionary<string, object> args)
        {
            UrlHelper urlHelper = new UrlHelper(context.RequestContext, routeCollection);
            foreach (var extension in Items)
            {
                // Only a null path is skipped. StylesheetExtension.Parse never assigns an empty or
                // whitespace path and leaves Path null instead.
                if (extension.Path == null)
                    continue;
                string suffixed = null;
                int index = extension.Path.LastIndexOf(".css", System.StringComparison.OrdinalIgnoreCase);
                if (index != -1)
                    suffixed = string.Format("{0}__{1}.css", extension.Path.Substring(0, index), _version);

                context.Writer.Write("<link href=\"{0}\" rel=\"stylesheet\" />",
                    urlHelper.Content(suffixed??extension.Path));
            }
        }

        #endregion
    }
}
