/*
 * Emits four client templates that parallel those in CatalogueTemplatesUserControl but are written
 * for the doT engine, with ids ending in _doTEngine. The templates loop over it.$data.materials()
 * or it.$data.nodes() and create a child context for each item with it.createChildContext. Values
 * that are fixed once drawn are written straight into the text through {{= }}. The parts that must
 * stay live carry the class -has-dot-binding, the context's $$contextId in data-dot-context and a
 * binding expression in data-dot-bind. Construction, FrameworkInitialize and __BuildControlTree
 * run in the same order as in the Knockout control and add one literal child.
 */
namespace Calvanex.Views.Shared {
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.UI;

    /// <summary>
    /// MVC view user control whose entire output is the fixed doT template markup; it reads no
    /// model or ViewData.
    /// </summary>
    public class CatalogueTemplates_doTUserControl : System.Web.Mvc.ViewUserControl
    {
        /// <summary>
        /// Shared by all instances; the first construction changes it from false to true, and later
        /// constructions skip the assignment.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Static object passed to SetStringResourcePointer at offset 0 during FrameworkInitialize;
        /// every instance passes the same one.
        /// </summary>
        private static object __stringResource;
        /// <summary>
        /// Static storage behind AutoHandlers, so each instance reads and writes the same value.
        /// </summary>
        private static int __autoHandlers;
        public CatalogueTemplates_doTUserControl()
        {
            // Sets the app-relative location of the .ascx markup, which sets the folder used when
            // relative URLs are resolved through this control.
            this.AppRelativeVirtualPath = "~/Views/Shared/CatalogueTemplates_doT.ascx";
            // Without a lock, concurrent first constructions can both pass the check; each writes
            // true, so the outcome does not change.
            if ((__initialized == false))
            {
                __initialized = true;
            }
        }
        /// <summary>
        /// The obsolete marking makes code that uses this property get a warning; the accessors
        /// only read and write the shared static field.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers
        {
            get
            {
                return __autoHandlers;
            }
            set
            {
                __autoHandlers = value;
            }
        }
        /// <summary>
        /// Looks up the HttpApplication through Context when it is called, so it only works while a
        /// request is being handled.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// The cast gives null when the request has no profile and throws InvalidCastException when
        /// the profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Compared with the Knockout material template, the doT material item has a checkbox
        /// whenever showCheckBoxes is set, with no radio branch for single selection. Its name and
        /// value are written as fixed text, and only checked: selected stays bound. The icon class
        /// comes from one call to material.iconClass(), while the caption is inserted as
        /// material.caption with no call. When $root.materialTemplate is set, the item's context
        /// renders that template and its output goes into the material-name div.
        /// </summary>
        private void __BuildControlTree(CatalogueTemplates_doTUserControl __ctrl)
        {
            // The cast gives access to AddParsedSubObject, which appends the literal to this
            // control's Controls collection as its only child.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            // Node items: listItemClass and name are read with ko.utils.unwrapObservable while the
            // template runs, so later changes to them do not reach the page. The expander class,
            // the clicks that toggle expansion, the name class and the expanded visibility stay
            // bound through the node's context. A node checkbox appears when the node is available
            // and showCheckBoxes is set, whatever multiselect holds. Static children are rendered
            // at once by renderTemplate with node.template(); dynamic children keep plain
            // data-bind markup under an if: dynamicData binding. The combined template writes
            // every material first and then every node, with no examArea test.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(
                        "<script id=\"defaultMaterialNameTemplate_doTEngine\" type=\"text/html\">\n" +
                        "\t<span>{{= it.$data.code() }}&nbsp;{{= it.$data.name() }}</span>\n" +
                        "</script>\t\n" +
                        "\t\t\n" +
                        "<script id=\"materialTemplate_doTEngine\" type=\"text/html\">\t\n" +
                        "\t{{~ it.$data.materials() :material:mi }}\n" +
                        "\t\t{{ var materialContext = it.createChildContext(material); }}\n" +
                        "\t\t<li class=\"-has-dot-binding\" data-dot-context=\"{{= materialContext.$$contextId }}\" data-dot-bind=\"attr: { 'class': listItemClass }\">\n" +
                        "\t\t\t<div class=\"gap\">&nbsp;</div>\n" +
                        "\t\t\t<div class=\"node-caption\">\n" +
                        "\t\t\t\t{{? it.$root.showCheckBoxes }}\t\t\t\n" +
                        "\t\t\t\t<input type=\"checkbox\" class=\"checker -has-dot-binding\" name=\"{{= it.$root.checkBoxesName }}\" value=\"{{= material[it.$root.checkBoxesValue] }}\" data-dot-context=\"{{= materialContext.$$contextId }}\" data-dot-bind=\"checked: selected\" />\n" +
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
                        "\t\t\t\t<div class=\"-has-dot-binding\" data-dot-context=\"{{= nodeContext.$$contextId }}\" data-dot-bind=\"attr: { 'class': expandeeClass }, click: $root.toggleExpand\"></div>\n" +
                        "\t\t\t\t{{?}}\n" +
                        "\t\n" +
                        "\t\t\t\t<div class=\"gap\">&nbsp;</div>\t\t\t\t\n" +
                        "\t\t\t\t{{? node.available }}\n" +
                        "\t\t\t\t\t{{? it.$root.showCheckBoxes }}\t\t\t\t\t\t\t\t\t\n" +
                        "\t\t\t\t\t<input type=\"checkbox\" class=\"checker -has-dot-binding\" data-dot-context=\"{{= nodeContext.$$contextId }}\" data-dot-bind=\"checked: checked\" />\n" +
                        "\t\t\t\t\t{{?}}\n" +
                        "\t\n" +
                        "\t\t\t\t\t<div class=\"-has-dot-binding\" data-dot-context=\"{{= nodeContext.$$contextId }}\" data-dot-bind=\"attr: { 'class': nodeNameClass }\">\n" +
                        "\t\t\t\t\t\t<span class=\"-has-dot-binding\" data-dot-context=\"{{= nodeContext.$$contextId }}\" data-dot-bind=\"click: $root.toggleExpand\">{{= ko.utils.unwrapObservable(node.name) }}</span>\n" +
                        "\t\t\t\t\t</div>\n" +
                        "\t\t\t\t{{??}}\t\t\t\n" +
                        "\t\t\t\t\t<div class=\"-has-dot-binding\" data-dot-context=\"{{= nodeContext.$$contextId }}\" data-dot-bind=\"attr: { 'class': nodeNameClass }\">\n" +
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
                        "</script>\n" +
                        "\n" +
                        "<script id=\"nodeAndMaterialTemplate_doTEngine\" type=\"text/html\">\n" +
                        "\t{{~ it.$data.materials() :material:mi }}\n" +
                        "\t\t{{ var materialContext = it.createChildContext(material); }}\n" +
                        "\t\t<li class=\"-has-dot-binding\" data-dot-context=\"{{= materialContext.$$contextId }}\" data-dot-bind=\"attr: { 'class': listItemClass }\">\n" +
                        "\t\t\t<div class=\"gap\">&nbsp;</div>\n" +
                        "\t\t\t<div class=\"node-caption\">\n" +
                        "\t\t\t\t{{? it.$root.showCheckBoxes }}\t\t\t\n" +
                        "\t\t\t\t<input type=\"checkbox\" class=\"checker -has-dot-binding\" name=\"{{= it.$root.checkBoxesName }}\" value=\"{{= material[it.$root.checkBoxesValue] }}\" data-dot-context=\"{{= materialContext.$$contextId }}\" data-dot-bind=\"checked: selected\" />\n" +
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
                        "\t{{~ it.$data.nodes() :node:ni }}\t\n" +
                        "\t\t{{ var nodeContext = it.createChildContext(node); }}\n" +
                        "\t\t<li class=\"{{= ko.utils.unwrapObservable(node.listItemClass) }}\">\t\t\t\n" +
                        "\t\t\t<div class=\"node-caption\">\n" +
                        "\t\t\t\t{{? node.available }}\n" +
                        "\t\t\t\t<div class=\"-has-dot-binding\" data-dot-context=\"{{= nodeContext.$$contextId }}\" data-dot-bind=\"attr: { 'class': expandeeClass }, click: $root.toggleExpand\"></div>\n" +
                        "\t\t\t\t{{?}}\n" +
                        "\t\n" +
                        "\t\t\t\t<div class=\"gap\">&nbsp;</div>\t\t\t\t\n" +
                        "\t\t\t\t{{? node.available }}\n" +
                        "\t\t\t\t\t{{? it.$root.showCheckBoxes }}\t\t\t\t\t\t\t\t\t\n" +
                        "\t\t\t\t\t<input type=\"checkbox\" class=\"checker -has-dot-binding\" data-dot-context=\"{{= nodeContext.$$contextId }}\" data-dot-bind=\"checked: checked\" />\n" +
                        "\t\t\t\t\t{{?}}\n" +
                        "\t\n" +
                        "\t\t\t\t\t<div class=\"-has-dot-binding\" data-dot-context=\"{{= nodeContext.$$contextId }}\" data-dot-bind=\"attr: { 'class': nodeNameClass }\">\n" +
                        "\t\t\t\t\t\t<span class=\"-has-dot-binding\" data-dot-context=\"{{= nodeContext.$$contextId }}\" data-dot-bind=\"click: $root.toggleExpand\">{{= ko.utils.unwrapObservable(node.name) }}</span>\n" +
                        "\t\t\t\t\t</div>\n" +
                        "\t\t\t\t{{??}}\t\t\t\n" +
                        "\t\t\t\t\t<div class=\"-has-dot-binding\" data-dot-context=\"{{= nodeContext.$$contextId }}\" data-dot-bind=\"attr: { 'class': nodeNameClass }\">\n" +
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
                        "</script>"));
        }
        /// <summary>
        /// The framework calls this while setting up the control, before any output is written;
        /// each call to __BuildControlTree appends another copy of the literal.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            // The base setup completes before this control adds its string resource and child.
            base.FrameworkInitialize();
            // Hands the shared static resource object to the control at offset 0, before the child
            // tree is built.
            this.SetStringResourcePointer(__stringResource, 0);
            // Builds the single literal child that holds all four templates.
            this.__BuildControlTree(this);
        }
        /// <summary>
        /// Empty static constructor; the static fields start at false, null and 0.
        /// </summary>
        static CatalogueTemplates_doTUserControl()
        {
        }
    }
}
