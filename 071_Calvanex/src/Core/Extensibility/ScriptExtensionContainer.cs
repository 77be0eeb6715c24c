/*
 * Renders a script tag for each collected script extension that has a path. The path becomes a URL
 * through UrlHelper.Content, with the executing module's assembly version inserted before the last
 * ".js".
 */
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Routing;

namespace Calvanex.Core.Extensibility
{
    /// <summary>
    /// Implements an extension container for the 'script' extension.
    /// </summary>
    public class ScriptExtensionContainer : ExtensionContainer<ScriptExtension>, IRenderable
    {
        #region Override

        public override ScriptExtension CreateExtension(string extensionType, JALNOTIX.Core.IModule module)
        {
            return new ScriptExtension();
        }

        #endregion
        #region IRenderable Members

        /// <summary>
        /// Read once for the type by the static constructor, so every render in the process uses
        /// the version of the module that was executing when the type was first used.
        /// </summary>
        static string _version;
        static ScriptExtensionContainer()
        {
            _version = JALNOTIX.Core.PContext.ExecutingModule.Context.Assembly.GetName().Version.ToString();
        }

        public void Render(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection, IDictionary<string, object> args)
        {
            UrlHelper urlHelper = new UrlHelper(context.RequestContext, routeCollection);
            foreach (var extension in Items)
            {
                if (string.IsNullOrEmpty(extension.Path))
                    continue;
                string suffixed = null;
                int index = extension.Path.LastIndexOf(".js", System.StringComparison.OrdinalIgnoreCase);
                if (index != -1)
                    suffixed = string.Format("{0}__{1}.js", extension.Path.Substring(0, index), _version);

                context.Writer.Write("<script type=\"text/javascript\" src=\"{0}\"></script>",
                    urlHelper.Content(suffixed ?? extension.Path));
            }
        }

        #endregion
    }
}
