/*
 * Renders the normative catalogue as an activatable tree without checkboxes, loaded from
 * GetNormatives, with each leaf shown as a link. Clicking a link posts the item's id to
 * GetNormative and swaps the returned HTML into the normative-current element. __RenderTree writes
 * the link template, the catalogue and the activateNormative script in that order, and
 * FrameworkInitialize makes __RenderTree the only render path.
 */
namespace Calvanex.Normative.Views.NormativeInfo
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    using Calvanex;
    using Calvanex.UI.LearningCenter.Helpers;
    using Calvanex.Web.Controllers;
    using Calvanex.Core.Mvc;
    using Calvanex.UI;
    using Calvanex.UI.Helpers;
    using Calvanex.UI.Mvc;
    using Calvanex.I18N;
    using Calvanex.Normative.ViewModels;
    
    
    /// <summary>
    /// Non-generic, so there is no typed model, and the catalogue is configured with object as its
    /// model type.
    /// </summary>
    public class NormativeTreeUserControl : global::System.Web.Mvc.ViewUserControl
    {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static int @__autoHandlers;
        
        public NormativeTreeUserControl()
        {
            base.AppRelativeVirtualPath = "~/Views/NormativeInfo/NormativeTree.ascx";
            if ((global::Calvanex.Normative.Views.NormativeInfo.NormativeTreeUserControl.@__initialized == false))
            {
                global::Calvanex.Normative.Views.NormativeInfo.NormativeTreeUserControl.@__initialized = true;
            }
        }
        
        [global::System.Obsolete()]
        protected override int @AutoHandlers
        {
            get
            {
                return global::Calvanex.Normative.Views.NormativeInfo.NormativeTreeUserControl.@__autoHandlers;
            }
            set
            {
                global::Calvanex.Normative.Views.NormativeInfo.NormativeTreeUserControl.@__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected new global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
        {
            #pragma warning disable 1591
            // normativeLinkTemplate is the catalogue's MaterialTemplate. The doT expressions
            // insert the item's context id and fullName, and the click binding calls
            // activateNormative with the item and the tree root. The href "#" is never followed
            // because the handler returns false.
            @__output.Write("<script type=\"text/html\" id=\"normativeLinkTemplate\">\n\t<a href=\"#\" class=\"-has-dot-binding\" data-dot-context=\"{{= it.$$contextId }}\" data-dot-bind=\"click: function() { ret" +
                    "urn activateNormative($data, $root); }\">{{= it.$data.fullName }}</a>\t\n</script>\t\n\n\n");
            // The tree has the id "normatives" and draws its data from GetNormatives on the
            // current controller. Nodes start collapsed, with no checkboxes, and leaves render
            // through normativeLinkTemplate.
            global::Calvanex.UI.LearningCenter.Helpers.CatalogueHelpers.Catalogue<object>(base.Html, new global::Calvanex.UI.LearningCenter.Helpers.CatalogueOptions {
                        Id = "normatives", 
                        SelectUrl = base.Url.Action("GetNormatives"), 
                        TemplateEngine = global::Calvanex.UI.Helpers.TemplateEngines.DoT, 
                        InitialExpanded = false, 
                        ShowCheckBoxes = false, 
                        Activatable = true, 
                        MaterialTemplate = "normativeLinkTemplate"
                    });
            @__output.Write("<script type=\"text/javascript\">\n\tfunction activateNormative(el, root) { \n\t\t$.post(\'");
            // The controller is named explicitly, so the URL points at NormativeInfo even when
            // this partial is rendered under another controller.
            @__output.Write(base.Url.Action("GetNormative", new {controller="NormativeInfo"}));
            // ko.cleanNode runs before the HTML is swapped so that Knockout's bindings on the old
            // content are released. Then root.activeMaterial marks the clicked item, and returning
            // false stops the link from navigating. The 'html' argument makes jQuery treat the
            // response as HTML.
            @__output.Write("\', { IdNormative: el.id },\n\t\t\tfunction(html){ \n\t\t\t\tvar current = $(\'#normative-current\');\n\t\n\t\t\t\tko.cleanNode" +
                    "(current[0]);\n\t\t\t\t\n\t\t\t\tcurrent.html(html);\n\t\t\t\troot.activeMaterial(el); \n\t\t\t},\n\t\t\t\'" +
                    "html\');\n\t\t\t\n\t\treturn false; \n\t}\t\t\n</script>");
            #pragma warning restore 1591
        }
        
        private void __BuildControlTree(global::Calvanex.Normative.Views.NormativeInfo.NormativeTreeUserControl @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// The base initializes first, then the string resource is attached, then the render
        /// delegate is set.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Normative.Views.NormativeInfo.NormativeTreeUserControl.@__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
