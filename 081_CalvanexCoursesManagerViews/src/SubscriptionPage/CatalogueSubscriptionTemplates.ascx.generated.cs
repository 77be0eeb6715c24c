/*
 * Writes four Knockout templates for the subscription catalogue as text/html script blocks: a
 * default material name, a material card, a branch node, and a combined template that picks card
 * or node for each item. The server inserts only localized labels from the I18N resources;
 * everything else is bound in the browser. The client objects must therefore expose the bound
 * names, such as examArea, code, name, enabled, toCourseClick, expanded, visible and templateData.
 * Nodes render their children with whatever template name and data they carry, so one container
 * can hold both nodes and materials.
 */
#pragma warning disable 1591

namespace Calvanex.CoursesManager.Views.SubscriptionPage
{

    /// <summary>
    /// The compiled form of CatalogueSubscriptionTemplates.ascx: the Knockout templates of the
    /// subscription catalogue.
    /// </summary>
    public partial class CatalogueSubscriptionTemplatesUserControl
    {
        public CatalogueSubscriptionTemplatesUserControl()
        {
            // The path by which this control's markup is resolved.
            this.AppRelativeVirtualPath = "~/Views/SubscriptionPage/CatalogueSubscriptionTemplates.ascx";
        }

        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            // defaultMaterialNameTemplate shows the code and the name separated by a non-breaking
            // space. The material card starts after it: each info column is a server-written
            // const-text label above a value-text bound in the browser.
            @__output.Write("<script id=\"defaultMaterialNameTemplate\" type=\"text/html\">\n\t<span data-bind=\"text: code\"></span>&nbsp;<span data-bind=\"text: name\"></span>\n</script>\n\n<script id=\"materialTemplate\" type=\"text/html\">\n\t<li class=\"material-li\" data-bind=\"visible: visible\">\n\t\t<div class=\"major-container material-block\">\n\t\t\t<div class=\"course-content-container\">\n\t\t\t\t<div class=\"course-content container-fluid\">\n\t\t\t\t\t<div class=\"row material-info-container\">\n\t\t\t\t\t\t<div class=\"col col-exam-area material-info-part\">\n\t\t\t\t\t\t\t<div class=\"const-text\">");
            @__output.Write(Calvanex.I18N.Calvanex.Exam.ExamArea);
            // Code is bound with html, not text, so markup in the value is rendered; the same goes
            // for size, the dates and the name below, while examArea is bound as text.
            @__output.Write("</div>\n\t\t\t\t\t\t\t<div class=\"value-text\" data-bind=\"text: examArea\"> </div>\n\t\t\t\t\t\t</div>\n\t\t\t\t\t\t<div class=\"col col-course-code material-info-part\">\n\t\t\t\t\t\t\t<div class=\"const-text\">");
            @__output.Write(Calvanex.I18N.Calvanex.Exam.CourseCode);
            // The size column appears only when the item has its own size property; hasOwnProperty
            // tests presence, so a size of null or 0 still shows the column.
            @__output.Write("</div>\n\t\t\t\t\t\t\t<div class=\"value-text\" data-bind=\"html: code\"></div>\n\t\t\t\t\t\t</div>\n\t\t\t\t\t\t<!-- ko if: $data.hasOwnProperty('size') -->\n\t\t\t\t\t\t\t<div class=\"col col-preliminary-exam material-info-part\">\n\t\t\t\t\t\t\t\t<div class=\"const-text\">");
            @__output.Write(Calvanex.I18N.Calvanex.Courses.CourseSize);
            // The same presence test applies to the formatted pregeneration date, which is shown
            // under the update date label.
            @__output.Write("</div>\n\t\t\t\t\t\t\t\t<div class=\"value-text\" data-bind=\"html: size\"></div>\n\t\t\t\t\t\t\t</div>\n\t\t\t\t\t\t<!-- /ko -->\n\t\t\t\t\t\t<!-- ko if: $data.hasOwnProperty('pregenerationDateFormated') -->\n\t\t\t\t\t\t\t<div class=\"col col-preliminary-exam material-info-part\">\n\t\t\t\t\t\t\t\t<div class=\"const-text\">");
            @__output.Write(Calvanex.I18N.Calvanex.Courses.UpdateDate);
            // Unlike size and update date, the download date column is always written; only its
            // label and value sit inside the presence test, so a card without downloadDate still
            // has an empty column there.
            @__output.Write("</div>\n\t\t\t\t\t\t\t\t<div class=\"value-text\" data-bind=\"html: pregenerationDateFormated\"></div>\n\t\t\t\t\t\t\t</div>\n\t\t\t\t\t\t<!-- /ko -->\n\t\t\t\t\t\t<div class=\"col col-preliminary-exam material-info-part\">\n\t\t\t\t\t\t\t<!-- ko if: $data.hasOwnProperty('downloadDate') -->\n\t\t\t\t\t\t\t\t<div class=\"const-text\">");
            @__output.Write(Calvanex.I18N.Calvanex.Courses.DownloadDate);
            @__output.Write("</div>\n\t\t\t\t\t\t\t\t<div class=\"value-text\" data-bind=\"html: downloadDate\"></div>\n\t\t\t\t\t\t\t<!-- /ko -->\n\t\t\t\t\t\t</div>\n\t\t\t\t\t</div>\n\t\t\t\t\t<div class=\"row\">\n\t\t\t\t\t\t<div class=\"col col-course-name\">\n\t\t\t\t\t\t\t<div class=\"const-text\">");
            @__output.Write(Calvanex.I18N.Calvanex.Exam.CourseName);
            // The Choose link is clickable, through toCourseClick, only when enabled is truthy.
            // Otherwise a link styled as disabled, with no click binding, shows the same label.
            @__output.Write("</div>\n\t\t\t\t\t\t\t<div class=\"value-text\" data-bind=\"html: name\"></div>\n\t\t\t\t\t\t</div>\n\t\t\t\t\t</div>\n\t\t\t\t</div>\n\t\t\t\t<div class=\"button-container\">\n\t\t\t\t\t<p>\n                    <!-- ko if: $data.enabled -->\n\t\t\t\t\t<a data-bind=\"click: toCourseClick\" class=\"btn calvanex-btn material-link\">\n\t\t\t\t\t\t");
            @__output.Write(Calvanex.I18N.Calvanex.Exam.Choose);
            @__output.Write("\n\t\t\t\t\t</a>\n                    <!-- /ko -->\n                    <!-- ko ifnot: $data.enabled -->\n\t\t\t\t\t<a class=\"btn calvanex-btn disabled\">\n\t\t\t\t\t\t");
            @__output.Write(Calvanex.I18N.Calvanex.Exam.Choose);
            // In nodeTemplate, both the chevron and the name toggle expansion through
            // $root.toggleExpand, so the toggle must live on the root view model. A node with
            // useCustomIcon shows an image from the relative URL GetIcon/ followed by its
            // IconFileName; otherwise its classes come from branchImgClasses. The exam count gets
            // expanded-block while the node is open. The body lists children with the template
            // named by template over templateData, and is left empty when dynamicContent is
            // truthy. nodeAndMaterialTemplate begins here.
            @__output.Write("\n\t\t\t\t\t</a>\n                    <!-- /ko -->\n\t\t\t\t\t</p>\n\t\t\t\t</div>\n\t\t\t</div>\n\t\t</div>\n\t</li>\n</script>\t\n\n<script id=\"nodeTemplate\" type=\"text/html\">\n\t<div class=\"course-block\" data-bind=\"visible: visible\">\n\t\t<div class=\"block-header\">\n\t\t\t<table>\n\t\t\t\t<tr>\n\t\t\t\t\t<td rowspan=\"2\"><div class=\"calvanex-icon\" data-bind=\"css: { 'chevron-down': expanded(), 'chevron-right': !expanded() }, click: $root.toggleExpand\"></div></td>\n\t\t\t\t\t<!-- ko if: useCustomIcon -->\n\t\t\t\t\t\t<td rowspan=\"2\"><div class=\"calvanex-icon\" data-bind=\"style: { backgroundImage : 'url(\\'GetIcon/' + IconFileName + '\\')' }\"></div></td>\t\t\t\t\t\n\t\t\t\t\t<!-- /ko -->\n\t\t\t\t\t<!-- ko ifnot: useCustomIcon -->\n\t\t\t\t\t\t<td rowspan=\"2\"><div data-bind=\"attr: { 'class': branchImgClasses }\"></div></td>\n\t\t\t\t\t<!-- /ko -->\n\t\t\t\t\t<td><div class=\"col block-name\" data-bind=\"text: name, click: $root.toggleExpand\"></div></td>\n\t\t\t\t</tr>\n\t\t\t\t<tr>\n\t\t\t\t\t<td><div class=\"col exam-count\" data-bind=\"text: examCountStr, css: { 'expanded-block': expanded() }\"></div></td>\n\t\t\t\t</tr>\n\t\t\t</table>\n\t\t</div>\n\n\t\t<div class=\"course-body\" data-bind=\"visible: expanded\">\n\t\t\t<!-- ko ifnot: dynamicContent -->\n\t\t\t\t<ul data-bind=\"template: { name: template, foreach: templateData }\" class=\"material-container\"></ul>\n\t\t\t<!-- /ko -->\n\t\t</div>\n\t</div>\n</script>\n\n<script id=\"nodeAndMaterialTemplate\" type=\"text/html\">\n\t<!-- ko if: $data.hasOwnProperty('examArea') -->\n\t<li class=\"material-li\" data-bind=\"visible: visible\">\n\t\t<div class=\"major-container material-block\">\n\t\t\t<div class=\"course-content-container\">\n\t\t\t\t<div class=\"course-content container-fluid\">\n\t\t\t\t\t<div class=\"row material-info-container\">\n\t\t\t\t\t\t<div class=\"col col-exam-area material-info-part\">\n\t\t\t\t\t\t\t<div class=\"const-text\">");
            @__output.Write(Calvanex.I18N.Calvanex.Exam.ExamArea);
            // From here to the node branch, the markup repeats the material card above, so any
            // change to the card must be made in both places.
            @__output.Write("</div>\n\t\t\t\t\t\t\t<div class=\"value-text\" data-bind=\"text: examArea\"> </div>\n\t\t\t\t\t\t</div>\n\t\t\t\t\t\t<div class=\"col col-course-code material-info-part\">\n\t\t\t\t\t\t\t<div class=\"const-text\">");
            @__output.Write(Calvanex.I18N.Calvanex.Exam.CourseCode);
            @__output.Write("</div>\n\t\t\t\t\t\t\t<div class=\"value-text\" data-bind=\"html: code\"></div>\n\t\t\t\t\t\t</div>\n\t\t\t\t\t\t<!-- ko if: $data.hasOwnProperty('size') -->\n\t\t\t\t\t\t\t<div class=\"col col-preliminary-exam material-info-part\">\n\t\t\t\t\t\t\t\t<div class=\"const-text\">");
            @__output.Write(Calvanex.I18N.Calvanex.Courses.CourseSize);
            @__output.Write("</div>\n\t\t\t\t\t\t\t\t<div class=\"value-text\" data-bind=\"html: size\"></div>\n\t\t\t\t\t\t\t</div>\n\t\t\t\t\t\t<!-- /ko -->\n\t\t\t\t\t\t<!-- ko if: $data.hasOwnProperty('pregenerationDateFormated') -->\n\t\t\t\t\t\t\t<div class=\"col col-preliminary-exam material-info-part\">\n\t\t\t\t\t\t\t\t<div class=\"const-text\">");
            @__output.Write(Calvanex.I18N.Calvanex.Courses.UpdateDate);
            @__output.Write("</div>\n\t\t\t\t\t\t\t\t<div class=\"value-text\" data-bind=\"html: pregenerationDateFormated\"></div>\n\t\t\t\t\t\t\t</div>\n\t\t\t\t\t\t<!-- /ko -->\n\t\t\t\t\t\t<div class=\"col col-preliminary-exam material-info-part\">\n\t\t\t\t\t\t\t<!-- ko if: $data.hasOwnProperty('downloadDate') -->\n\t\t\t\t\t\t\t\t<div class=\"const-text\">");
            @__output.Write(Calvanex.I18N.Calvanex.Courses.DownloadDate);
            @__output.Write("</div>\n\t\t\t\t\t\t\t\t<div class=\"value-text\" data-bind=\"html: downloadDate\"></div>\n\t\t\t\t\t\t\t<!-- /ko -->\n\t\t\t\t\t\t</div>\n\t\t\t\t\t</div>\n\t\t\t\t\t<div class=\"row\">\n\t\t\t\t\t\t<div class=\"col col-course-name\">\n\t\t\t\t\t\t\t<div class=\"const-text\">");
            @__output.Write(Calvanex.I18N.Calvanex.Exam.CourseName);
            @__output.Write("</div>\n\t\t\t\t\t\t\t<div class=\"value-text\" data-bind=\"html: name\"></div>\n\t\t\t\t\t\t</div>\n\t\t\t\t\t</div>\n\t\t\t\t</div>\n\t\t\t\t<div class=\"button-container\">\n\t\t\t\t\t<p>\n                    <!-- ko if: $data.enabled -->\n\t\t\t\t\t<a data-bind=\"click: toCourseClick\" class=\"btn calvanex-btn material-link\">\n\t\t\t\t\t\t");
            @__output.Write(Calvanex.I18N.Calvanex.Exam.Choose);
            @__output.Write("\n\t\t\t\t\t</a>\n                    <!-- /ko -->\n                    <!-- ko ifnot: $data.enabled -->\n\t\t\t\t\t<a class=\"btn calvanex-btn disabled\">\n\t\t\t\t\t\t");
            @__output.Write(Calvanex.I18N.Calvanex.Exam.Choose);
            // Items without their own examArea property are drawn as nodes. The presence of
            // examArea alone separates a material from a node here, so a material object must
            // define it, even as null. The node branch repeats nodeTemplate's markup.
            @__output.Write("\n\t\t\t\t\t</a>\n                    <!-- /ko -->\n\t\t\t\t\t</p>\n\t\t\t\t</div>\n\t\t\t</div>\n\t\t</div>\n\t</li>\n\t<!-- /ko -->\n\t<!-- ko ifnot: $data.hasOwnProperty('examArea') -->\n\t<div class=\"course-block\" data-bind=\"visible: visible\">\n\t\t<div class=\"block-header\">\n\t\t\t<table>\n\t\t\t\t<tr>\n\t\t\t\t\t<td rowspan=\"2\"><div class=\"calvanex-icon\" data-bind=\"css: { 'chevron-down': expanded(), 'chevron-right': !expanded() }, click: $root.toggleExpand\"></div></td>\n\t\t\t\t\t<!-- ko if: useCustomIcon -->\n\t\t\t\t\t\t<td rowspan=\"2\"><div class=\"calvanex-icon\" data-bind=\"style: { backgroundImage : 'url(\\'GetIcon/' + IconFileName + '\\')' }\"></div></td>\t\t\t\t\t\n\t\t\t\t\t<!-- /ko -->\n\t\t\t\t\t<!-- ko ifnot: useCustomIcon -->\n\t\t\t\t\t\t<td rowspan=\"2\"><div data-bind=\"attr: { 'class': branchImgClasses }\"></div></td>\n\t\t\t\t\t<!-- /ko -->\n\t\t\t\t\t<td><div class=\"col block-name\" data-bind=\"text: name, click: $root.toggleExpand\"></div></td>\n\t\t\t\t</tr>\n\t\t\t\t<tr>\n\t\t\t\t\t<td><div class=\"col exam-count\" data-bind=\"text: examCountStr, css: { 'expanded-block': expanded() }\"></div></td>\n\t\t\t\t</tr>\n\t\t\t</table>\n\t\t</div>\n\n\t\t<div class=\"course-body\" data-bind=\"visible: expanded\">\n\t\t\t<!-- ko ifnot: dynamicContent -->\n\t\t\t\t<ul data-bind=\"template: { name: template, foreach: templateData }\" class=\"material-container\"></ul>\n\t\t\t<!-- /ko -->\n\t\t</div>\n\t</div>\n\t<!-- /ko -->\n</script>\n");
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Output comes from __RenderTree, which writes all four templates in one pass.
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
    }
}
#pragma warning restore 1591
