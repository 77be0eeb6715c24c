/*
 * Emits a fixed block of client-side markup: three `<script type="text/html">` elements holding
 * doT-style templates for a name label, a list of materials and a tree of nodes. Browsers don't
 * run scripts of that type, so client code can find each template by its id and render it. No
 * server data goes into the output; every value is filled in on the client from the template's
 * `it` object. The constructor sets the control's virtual path. FrameworkInitialize runs the base
 * setup, passes the string resource pointer, then builds the control tree. Building the tree adds
 * a single literal holding all the markup.
 */
namespace Calvanex.Views.Shared
{
    #pragma warning disable 1591

    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    #line 1 "CatalogueTemplates_doT.ascx"
    using Calvanex
    
    #line default
    #line hidden
    ;

    public class CatalogueTemplates_doTUserControl : System.Web.Mvc.ViewUserControl
    {
        /// <summary>
        /// Static, so it is shared by every instance of the control; it turns true on the first
        /// construction, and the block it guards does nothing else.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Never assigned in the code shown, so FrameworkInitialize passes null as the string
        /// resource pointer.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Backing store for AutoHandlers; being static, a value set through one instance is seen
        /// by all instances.
        /// </summary>
        private static int @__autoHandlers;
        
        public CatalogueTemplates_doTUserControl()
        {
            // Gives the control its app-relative location, which the framework uses when it
            // resolves relative paths for this control.
            this.AppRelativeVirtualPath = "~/Views/Shared/CatalogueTemplates_doT.ascx";
            if ((@__initialized == false))
            {
                @__initialized = true;
            }
        }
        
        /// <summary>
        /// Marked obsolete but kept as an override; it only reads and writes the static field
        /// above.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers
        {
            get
            {
                return @__autoHandlers;
            }
            set
            {
                @__autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the configured profile object isn't a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// The parameter is not used; the literal is added to `this`, which is the same object when
        /// FrameworkInitialize passes `this`.
        /// </summary>
        private void @__BuildControlTree(CatalogueTemplates_doTUserControl @__ctrl)
        {
            // The first template writes code and name separated by a non-breaking space. The
            // material template loops over materials and creates a child context for each; its
            // `$$contextId` is stored in `data-dot-context` so that elements marked
            // `-has-dot-binding` can be bound later. The checkbox appears only when
            // `$root.showCheckBoxes` is set, and a custom `$root.materialTemplate` replaces the
            // plain caption. In the node template, expander and checkbox appear only for available
            // nodes. Static children render `node.template()` recursively into a `ul`, while
            // dynamic ones use a Knockout `template` binding.
            this.AddParsedSubObject(new System.Web.UI.LiteralControl("<script id=\"defaultMaterialNameTemplate_doTEngine\" type=\"text/html\">\n" +
                    "\t<span>{{= it.$data.code() }}&nbsp;{{= it.$data.name() }}</span>\n" +
                    "</script>\t\n" +
                    "\t\t\n" +
                    "<script id=\"materialTemplate_doTEngine\" type=\"text/html\">\t\n" +
                    "\t{{~ it.$data.materials() :material:mi }}\n" +
                    "\t\t{{ var materialContext = it.createChildContext(material); }}\n" +
                    "\t\t<li class=\"-has-dot-binding\" data-dot-context=\"{{= materialContext.$$contextId }}\" data-dot-bind=\"attr: { \'class\': listItemClass }\">\n" +
                    "\t\t\t<div class=\"gap\">&nbsp;</div>\n" +
                    "\t\t\t<div class=\"node-caption\">\n" +
                    "\t\t\t\t{{? it.$root.showCheckBoxes }}\t\t\t\n" +
                    "\t\t\t\t<input type=\"checkbox\" class=\"checker -has-dot-binding\" name=\"{{= it.$root.checkBoxesName }}\" value=\"{{= material.id }}\" data-dot-context=\"{{= materialContext.$$contextId }}\" data-dot-bind=\"checked: selected\" />\n" +
                    "\t\t\t\t{{?}}\n" +
                    "\t\t\t\n" +
                    "\t\t\t\t<div class=\"{{= material.iconClass() }}\"></div>\n" +
                    "\t\n" +
                    "\t\t\t\t{{? !it.$root.materialTemplate }}\n" +
                    "\t\t\t\t\t<div class=\"material-name\">{{= material.caption }}</div>\n" +
                    "\t\t\t\t{{??}}\n" +
                    "\t\t\t\t\t<div class=\"material-name\">\n" +
                    "\t\t\t\t\t\t{{= materialContext.renderTemplate(it.$root.materialTemplate, material) }}\n" +
                    "\t\t\t\t\t</div>\n" +
                    "\t\t\t\t{{?}}\n" +
                    "\t\t\t</div>\n" +
                    "\t\t</li>\t\n" +
                    "\t{{~}}\n" +
                    "</script>\t\n" +
                    "\n" +
                    "<script id=\"nodeTemplate_doTEngine\" type=\"text/html\">\t\n" +
                    "\t{{~ it.$data.nodes() :node:ni }}\t\n" +
                    "\t\t{{ var nodeContext = it.createChildContext(node); }}\n" +
                    "\t\t<li class=\"{{= ko.utils.unwrapObservable(node.listItemClass) }}\">\t\t\t\n" +
                    "\t\t\t<div class=\"node-caption\">\n" +
                    "\t\t\t\t{{? node.available }}\n" +
                    "\t\t\t\t<div class=\"-has-dot-binding\" data-dot-context=\"{{= nodeContext.$$contextId }}\" data-dot-bind=\"attr: { \'class\': expandeeClass }, click: $root.toggleExpand\"></div>\n" +
                    "\t\t\t\t{{?}}\n" +
                    "\t\n" +
                    "\t\t\t\t<div class=\"gap\">&nbsp;</div>\t\t\t\t\n" +
                    "\t\t\t\t{{? node.available }}\n" +
                    "\t\t\t\t\t{{? it.$root.showCheckBoxes }}\t\t\t\t\t\t\t\t\t\n" +
                    "\t\t\t\t\t<input type=\"checkbox\" class=\"checker -has-dot-binding\" data-dot-context=\"{{= nodeContext.$$contextId }}\" data-dot-bind=\"checked: checked\" />\n" +
                    "\t\t\t\t\t{{?}}\n" +
                    "\t\n" +
                    "\t\t\t\t\t<div class=\"-has-dot-binding\" data-dot-context=\"{{= nodeContext.$$contextId }}\" data-dot-bind=\"attr: { \'class\': nodeNameClass }\">\n" +
                    "\t\t\t\t\t\t<span class=\"-has-dot-binding\" data-dot-context=\"{{= nodeContext.$$contextId }}\" data-dot-bind=\"click: $root.toggleExpand\">{{= ko.utils.unwrapObservable(node.name) }}</span>\n" +
                    "\t\t\t\t\t</div>\n" +
                    "\t\t\t\t{{??}}\t\t\t\n" +
                    "\t\t\t\t\t<div class=\"-has-dot-binding\" data-dot-context=\"{{= nodeContext.$$contextId }}\" data-dot-bind=\"attr: { \'class\': nodeNameClass }\">\n" +
                    "\t\t\t\t\t\t<span>{{= ko.utils.unwrapObservable(node.name) }}</span>\n" +
                    "\t\t\t\t\t</div>\n" +
                    "\t\t\t\t{{?}}\n" +
                    "\t\t\t</div>\n" +
                    "\t\t\n" +
                    "\t\t\t<div style=\"clear:both;\"></div>\n" +
                    "\t\n" +
                    "\t\t\t{{? !node.dynamicContent }}\t\t\n" +
                    "\t\t\t\t<ul class=\"{{= node.subListClass() }} -has-dot-binding\" data-dot-context=\"{{= nodeContext.$$contextId }}\" data-dot-bind=\"visible: expanded\">\t\t\t\t\t\t\n" +
                    "\t\t\t\t\t{{= nodeContext.renderTemplate(node.template(), node) }}\t\t\t\t\n" +
                    "\t\t\t\t</ul>\n" +
                    "\t\t\t{{??}}\t\t\t\t\t\n" +
                    "\t\t\t\t<div class=\"-has-dot-binding\" data-dot-context=\"{{= nodeContext.$$contextId }}\" data-dot-bind=\"if: dynamicData\">\t\n" +
                    "\t\t\t\t\t<div data-bind=\"visible: expanded\">\t\t\n" +
                    "\t\t\t\t\t\t<div data-bind=\"template: { name: $root.dynamicContentTemplate, data: dynamicData }\"></div>\n" +
                    "\t\t\t\t\t</div>\t\n" +
                    "\t\t\t\t</div>\n" +
                    "\t\t\t{{?}}\t\t\t\t\n" +
                    "\t\t</li>\n" +
                    "\t{{~}}\n" +
                    "</script>\t"));
        }
        
        protected override void FrameworkInitialize()
        {
            // Base initialization runs first, so the control is fully set up before any child is
            // added to it.
            base.FrameworkInitialize();
            SetStringResourcePointer(@__stringResource, 0);
            // Adds the literal here, so the markup is part of the control's children before any
            // later stage renders them.
            @__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
