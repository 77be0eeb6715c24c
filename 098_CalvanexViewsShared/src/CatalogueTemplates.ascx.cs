/*
 * Emits four Knockout client templates as one block of fixed markup: a code-and-name material
 * label, a material list item, a tree node list item, and a combined item that chooses material or
 * node markup for each data item. The templates sit in script elements of type text/html, so the
 * browser keeps them as inert text, and Knockout's template binding finds them by element id.
 * FrameworkInitialize runs the base setup, registers the string resource pointer, then calls
 * __BuildControlTree, which adds the markup as the control's only child. Nothing in the output
 * depends on the request, so every render writes the same text.
 */
namespace Calvanex.Views.Shared {
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.UI;

    /// <summary>
    /// MVC view user control whose whole output is the template markup; it derives from the
    /// non-generic ViewUserControl, and none of the code here reads a model or ViewData.
    /// </summary>
    public class CatalogueTemplatesUserControl : System.Web.Mvc.ViewUserControl
    {
        /// <summary>
        /// Static, so one value is shared by every instance in the application domain; it starts
        /// false and the constructor sets it to true on the first construction.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Static value handed to SetStringResourcePointer with offset 0 in FrameworkInitialize;
        /// all instances pass the same object.
        /// </summary>
        private static object __stringResource;
        /// <summary>
        /// Static backing store for AutoHandlers, so a value set through one instance is seen by
        /// every other instance.
        /// </summary>
        private static int __autoHandlers;
        public CatalogueTemplatesUserControl()
        {
            // Sets the app-relative path of the .ascx markup, so relative URLs resolved through
            // this control are based on the ~/Views/Shared folder.
            this.AppRelativeVirtualPath = "~/Views/Shared/CatalogueTemplates.ascx";
            // The check and the set are not locked, so two threads building the first instances
            // together may both enter; both only write true, so the result is the same.
            if ((__initialized == false))
            {
                __initialized = true;
            }
        }
        /// <summary>
        /// Marked obsolete, so code that uses this property gets a compiler warning; get and set go
        /// straight to the shared static field.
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
        /// Reads Context on every call, so it needs a current HTTP request and returns that
        /// request's HttpApplication.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// Casts the request's profile to DefaultProfile: a null profile gives null, and a profile
        /// of any other type throws InvalidCastException at the cast.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// The combined nodeAndMaterialTemplate repeats the material and node markup and picks one
        /// per item: an item with its own examArea property gets the material markup, and any other
        /// item gets the node markup, so one list can mix both kinds. In the node markup, the child
        /// list takes its template id from the item's template property, so children can be drawn
        /// with any template on the page, including this one.
        /// </summary>
        private void __BuildControlTree(CatalogueTemplatesUserControl __ctrl)
        {
            // IParserAccessor is the interface the page parser uses to append children;
            // AddParsedSubObject puts the literal into this control's Controls collection.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            // Material item: when $root.showCheckBoxes is set, it shows a checkbox under
            // multiselect and a radio otherwise, both named by $root.checkBoxesName, valued from
            // the property whose name $root.checkBoxesValue holds, and bound to selected;
            // checkedValue true makes the radio write true. The caption goes in as HTML unless
            // $root.materialTemplate names a template. Node item: the expander and clickable name
            // appear only when available, and its checkbox only with showCheckBoxes and
            // multiselect together. Children come from the node's own template over templateData,
            // or, with dynamicContent and a dynamicData value, from $root.dynamicContentTemplate,
            // and are shown only while expanded.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(
                        "<script id=\"defaultMaterialNameTemplate\" type=\"text/html\">\n" +
                        "\t<span data-bind=\"text: code\"></span>&nbsp;<span data-bind=\"text: name\"></span>\n" +
                        "</script>\t\n" +
                        "\t\t\n" +
                        "<script id=\"materialTemplate\" type=\"text/html\">\n" +
                        "\t<li data-bind=\"attr: { 'class': listItemClass }\">\n" +
                        "\t\t<div class=\"gap\">&nbsp;</div>\n" +
                        "\t\t<div class=\"node-caption\">\n" +
                        "\t\t\t<!-- ko if: $root.showCheckBoxes -->\n" +
                        "\t\t\t\t<!-- ko if: $root.multiselect -->\n" +
                        "\t\t\t\t<input type=\"checkbox\" class=\"checker material-input\" data-bind=\"attr: { name: $root.checkBoxesName, value: $data[$root.checkBoxesValue] }, checked: selected\" />\n" +
                        "\t\t\t\t<!-- /ko -->\n" +
                        "\t\t\t\t\n" +
                        "\t\t\t\t<!-- ko ifnot: $root.multiselect -->\n" +
                        "\t\t\t\t<input type=\"radio\" class=\"checker material-input\" data-bind=\"attr: { name: $root.checkBoxesName, value: $data[$root.checkBoxesValue] }, checked: selected, checkedValue: true\" />\n" +
                        "\t\t\t\t<!-- /ko -->\n" +
                        "\t\t\t<!-- /ko -->\n" +
                        "\t\t\t<div data-bind=\"attr: { 'class': iconClass }\"></div>\n" +
                        "\t\n" +
                        "\t\t\t<!-- ko ifnot: $root.materialTemplate -->\n" +
                        "\t\t\t<div data-bind=\"html: caption\" class=\"material-name\"></div>\n" +
                        "\t\t\t<!-- /ko -->\n" +
                        "\t\n" +
                        "\t\t\t<!-- ko if: $root.materialTemplate -->\n" +
                        "\t\t\t<div data-bind=\"template: { name: $root.materialTemplate, data: $data }\" class=\"material-name\"></div>\n" +
                        "\t\t\t<!-- /ko -->\n" +
                        "\t\t</div>\n" +
                        "\t</li>\t\n" +
                        "</script>\t\n" +
                        "\n" +
                        "<script id=\"nodeTemplate\" type=\"text/html\">\n" +
                        "\t<li data-bind=\"attr: { 'class': listItemClass }\">\t\t\t\n" +
                        "\t\t<div class=\"node-caption\">\n" +
                        "\t\t\t<!-- ko if: available -->\n" +
                        "\t\t\t<div data-bind=\"attr: { 'class': expandeeClass }, click: $root.toggleExpand\"></div>\n" +
                        "\t\t\t<!-- /ko -->\n" +
                        "\t\t\t<div class=\"gap\">&nbsp;</div>\n" +
                        "\t\n" +
                        "\t\t\t<!-- ko if: available -->\n" +
                        "\t\t\t\t<!-- ko if: $root.showCheckBoxes && $root.multiselect -->\n" +
                        "\t\t\t\t<input type=\"checkbox\" class=\"checker\" data-bind=\"checked: checked\" />\n" +
                        "\t\t\t\t<!-- /ko -->\n" +
                        "\t\t\t\t<div data-bind=\"attr: { 'class': nodeNameClass }\">\n" +
                        "\t\t\t\t\t<span data-bind=\"text: name, click: $root.toggleExpand\"></span>\n" +
                        "\t\t\t\t</div>\n" +
                        "\t\t\t<!-- /ko -->\n" +
                        "\t\n" +
                        "\t\t\t<!-- ko ifnot: available -->\n" +
                        "\t\t\t<div data-bind=\"attr: { 'class': nodeNameClass }\">\n" +
                        "\t\t\t\t<span data-bind=\"text: name\"></span>\n" +
                        "\t\t\t</div>\n" +
                        "\t\t\t<!-- /ko -->\n" +
                        "\t\t</div>\n" +
                        "\t\t\n" +
                        "\t\t<div style=\"clear:both;\"></div>\n" +
                        "\t\n" +
                        "\t\t<!-- ko ifnot: dynamicContent -->\n" +
                        "\t\t<ul data-bind=\"template: { name: template, foreach: templateData }, attr: { 'class': subListClass }, visible: expanded\">\t\t\t\n" +
                        "\t\t</ul>\n" +
                        "\t\t<!-- /ko -->\n" +
                        "\t\n" +
                        "\t\t<!-- ko if: dynamicContent -->\n" +
                        "\t\t<!-- ko if: dynamicData -->\n" +
                        "\t\t<div data-bind=\"visible: expanded\">\n" +
                        "\t\t\t<div data-bind=\"template: { name: $root.dynamicContentTemplate, data: dynamicData }\">\t\t\t\n" +
                        "\t\t\t</div>\n" +
                        "\t\t</div>\n" +
                        "\t\t<!-- /ko -->\n" +
                        "\t\t<!-- /ko -->\n" +
                        "\t</li>\n" +
                        "</script>\t\n" +
                        "\n" +
                        "<script id=\"nodeAndMaterialTemplate\" type=\"text/html\">\n" +
                        "\t<!-- ko if: $data.hasOwnProperty('examArea') -->\n" +
                        "\t<li data-bind=\"attr: { 'class': listItemClass }\">\n" +
                        "\t\t<div class=\"gap\">&nbsp;</div>\n" +
                        "\t\t<div class=\"node-caption\">\n" +
                        "\t\t\t<!-- ko if: $root.showCheckBoxes -->\n" +
                        "\t\t\t\t<!-- ko if: $root.multiselect -->\n" +
                        "\t\t\t\t<input type=\"checkbox\" class=\"checker material-input\" data-bind=\"attr: { name: $root.checkBoxesName, value: $data[$root.checkBoxesValue] }, checked: selected\" />\n" +
                        "\t\t\t\t<!-- /ko -->\n" +
                        "\t\t\t\t\n" +
                        "\t\t\t\t<!-- ko ifnot: $root.multiselect -->\n" +
                        "\t\t\t\t<input type=\"radio\" class=\"checker material-input\" data-bind=\"attr: { name: $root.checkBoxesName, value: $data[$root.checkBoxesValue] }, checked: selected, checkedValue: true\" />\n" +
                        "\t\t\t\t<!-- /ko -->\n" +
                        "\t\t\t<!-- /ko -->\n" +
                        "\t\t\t<div data-bind=\"attr: { 'class': iconClass }\"></div>\n" +
                        "\t\n" +
                        "\t\t\t<!-- ko ifnot: $root.materialTemplate -->\n" +
                        "\t\t\t<div data-bind=\"html: caption\" class=\"material-name\"></div>\n" +
                        "\t\t\t<!-- /ko -->\n" +
                        "\t\n" +
                        "\t\t\t<!-- ko if: $root.materialTemplate -->\n" +
                        "\t\t\t<div data-bind=\"template: { name: $root.materialTemplate, data: $data }\" class=\"material-name\"></div>\n" +
                        "\t\t\t<!-- /ko -->\n" +
                        "\t\t</div>\n" +
                        "\t</li>\n" +
                        "\t<!-- /ko -->\n" +
                        "\t<!-- ko ifnot: $data.hasOwnProperty('examArea') -->\n" +
                        "\t<li data-bind=\"attr: { 'class': listItemClass }\">\t\t\t\n" +
                        "\t\t<div class=\"node-caption\">\n" +
                        "\t\t\t<!-- ko if: available -->\n" +
                        "\t\t\t<div data-bind=\"attr: { 'class': expandeeClass }, click: $root.toggleExpand\"></div>\n" +
                        "\t\t\t<!-- /ko -->\n" +
                        "\t\t\t<div class=\"gap\">&nbsp;</div>\n" +
                        "\t\n" +
                        "\t\t\t<!-- ko if: available -->\n" +
                        "\t\t\t\t<!-- ko if: $root.showCheckBoxes && $root.multiselect -->\n" +
                        "\t\t\t\t<input type=\"checkbox\" class=\"checker\" data-bind=\"checked: checked\" />\n" +
                        "\t\t\t\t<!-- /ko -->\n" +
                        "\t\t\t\t<div data-bind=\"attr: { 'class': nodeNameClass }\">\n" +
                        "\t\t\t\t\t<span data-bind=\"text: name, click: $root.toggleExpand\"></span>\n" +
                        "\t\t\t\t</div>\n" +
                        "\t\t\t<!-- /ko -->\n" +
                        "\t\n" +
                        "\t\t\t<!-- ko ifnot: available -->\n" +
                        "\t\t\t<div data-bind=\"attr: { 'class': nodeNameClass }\">\n" +
                        "\t\t\t\t<span data-bind=\"text: name\"></span>\n" +
                        "\t\t\t</div>\n" +
                        "\t\t\t<!-- /ko -->\n" +
                        "\t\t</div>\n" +
                        "\t\t\n" +
                        "\t\t<div style=\"clear:both;\"></div>\n" +
                        "\t\n" +
                        "\t\t<!-- ko ifnot: dynamicContent -->\n" +
                        "\t\t<ul data-bind=\"template: { name: template, foreach: templateData }, attr: { 'class': subListClass }, visible: expanded\">\t\t\t\n" +
                        "\t\t</ul>\n" +
                        "\t\t<!-- /ko -->\n" +
                        "\t\n" +
                        "\t\t<!-- ko if: dynamicContent -->\n" +
                        "\t\t<!-- ko if: dynamicData -->\n" +
                        "\t\t<div data-bind=\"visible: expanded\">\n" +
                        "\t\t\t<div data-bind=\"template: { name: $root.dynamicContentTemplate, data: dynamicData }\">\t\t\t\n" +
                        "\t\t\t</div>\n" +
                        "\t\t</div>\n" +
                        "\t\t<!-- /ko -->\n" +
                        "\t\t<!-- /ko -->\n" +
                        "\t</li>\n" +
                        "\t<!-- /ko -->\n" +
                        "</script>\n" +
                        "\n"));
        }
        /// <summary>
        /// The framework calls this while it sets up the control, before rendering, so the literal
        /// child exists by the time output is written; a second call to __BuildControlTree would
        /// add the markup twice.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            // Base initialization runs first, so the control is fully set up before children are
            // appended.
            base.FrameworkInitialize();
            // Registers the shared static resource object at offset 0, ahead of building the child
            // tree.
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
        /// <summary>
        /// Empty static constructor; the static fields keep their default values of false, null and
        /// 0 until instance code changes them.
        /// </summary>
        static CatalogueTemplatesUserControl()
        {
        }
    }
}
