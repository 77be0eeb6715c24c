/*
 * Renders a single-worker exam menu inside CabinetLayout, together with a hidden form used to open
 * each exam by POST. Setup follows the usual page pattern. The first instance wraps the master and
 * page dependencies, and FrameworkInitialize registers the Briefing_Css and Briefing_Content
 * templates. At render time the content method builds a URL function from the configured base URI
 * and each exam link's Url, then passes the unscheduled and scheduled exams to ButtonsList with
 * that function. The closing script catches clicks on the rendered buttons, copies each link's
 * href into the form's action and submits the form, so exams are requested with POST rather than
 * by following the link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Briefing.Configuration;
using Calvanex.Briefing.UI;
using Calvanex.Cabinet.ViewModels;
using Calvanex.Integration.Data;
using JALNOTIX;
using JALNOTIX.Core.Data;
using Calvanex.Cabinet.Properties;
using Calvanex.Briefing.Domain.Entities;
using System.Web;

namespace Calvanex.Cabinet.Views.Cabinet {
    public class ExamsForSinglePage : System.Web.Mvc.ViewPage<Calvanex.Cabinet.ViewModels.CabinetExamsViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        private static object __stringResource;
        private static object __fileDependencies;
        private static int __autoHandlers;
        /// <summary>
        /// Static per page type: only the first constructed instance builds and wraps the
        /// dependency array.
        /// </summary>
        private static bool __initialized = false;
        public ExamsForSinglePage() {
            base.AppRelativeVirtualPath = "~/Views/Cabinet/ExamsForSingle.aspx";
            if ((__initialized == false)) {
                string[] dependencies;
                dependencies = new string[] {
                        "/Views/Shared/CabinetLayout.master",
                        "~/Views/Cabinet/ExamsForSingle.aspx"};
                // Kept in a static field and attached to every instance in FrameworkInitialize.
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void __BuildControlTree(ExamsForSinglePage __ctrl) {
            this.MasterPageFile = "/Views/Shared/CabinetLayout.master";
            this.InitializeCulture();
            System.Web.UI.IParserAccessor __parser;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" "));
            this.AddContentTemplate("Briefing_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_14)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_15)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        private void __BuildControl__bctrl_14(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // #examForm has zero size and absolute position at the top-left corner, so it takes no
            // layout space but stays in the DOM for the script to submit.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t<style>\n\t\t#examForm\n\t\t{\n\t\t\theight: 0;\n\t\t\twidth: 0;\n\t\t" +
                    "\tposition: absolute;\n\t\t\tleft: 0;\n\t\t\ttop: 0;\n\t\t}\n\t\t.briefing-button-tex" +
                    "t\n\t\t{\n\t\t\tline-height: 1.1em;\n\t\t}\n\t</style>\n"));
        }

        private void __Render__bctrl_15(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            // The form's action "#" is only a starting value; the click script replaces it before
            // each submit. The form has no fields, so the POST body is empty.
            __output.Write("\n\t<form id=\"examForm\" action=\"#\" method=\"post\" accept-charset=\"utf-8\"></for" +
                    "m>\n\t<div id=\"items\">\t\n\t\t");


            // A new config object is created on each render, and the lambda below reads its base
            // URI every time it builds a URL.
            var config = new BriefingReadonlyXmlConfig();
            // Joins base and path with exactly one slash: a base of "B/" and a Url of "/E" give
            // "B/E". The placeholder in the link is replaced by the URL-encoded RedirectUrl, so
            // the redirect target travels as one encoded value. A Url without the placeholder
            // passes through unchanged.
            Func<CalvanexExamLink, string> urlBuilder = exam =>
                String.Format(
                    "{0}/{1}",
                    config.CalvanexOKSWebSiteBaseUri.TrimEnd('/'),
                    exam.Url.Replace(Settings.Default.CalvanexWebExamUrlReferrerPlaceholder, HttpUtility.UrlEncode(base.Model.RedirectUrl)).TrimStart('/')
                );

            // Both the unscheduled and the scheduled exam lists are flattened across all entries
            // with SelectMany. The same urlBuilder is passed as builder and as buttonUrlBuilder,
            // so both kinds of exam use one address scheme. The classifier asks the model for the
            // classifier of each item.
            this.Html.ButtonsList(
                this.Model.UnscheduledItems.SelectMany(i => i.Exams),
                builder: urlBuilder,
                items: this.Model.Items.SelectMany(i => i.Exams),
                buttonUrlBuilder: urlBuilder,
                listType: ButtonListType.Small,
                attributes: new Dictionary<string, object> {
                    { "id", "exam-list" }, 
                    { "data-items-per-page", 4 },
                    { "column-count", 1 }
                },
                classifier: i => base.Model.GetUnscheduledItemClassifier(i)
            );

            // preventDefault and return false both stop normal link navigation. The form then
            // posts to the clicked href. The selector limits this to briefing-button links inside
            // #items, so other links on the page navigate normally.
            __output.Write("</div>\n\t<script type=\"text/javascript\">\n\t    $(function () {\n\t        $(\"#" +
                    "items .items-container a.briefing-button\").click(function (event) {\n\t         " +
                    "   event.preventDefault();\n\t            var form = $(\"#examForm\");\n\t       " +
                    "     form.attr(\"action\", $(this).attr(\"href\"));\n\t            form.submit();\n" +
                    "\t            return false;\n\t        });\n\n\t\t    $(\".panel\").addClass(\"hidden" +
                    "\");\n\t\t});\n\t</script>\n");
        }

        private void __BuildControl__bctrl_15(System.Web.UI.Control __ctrl) {
            // Connects the Briefing_Content placeholder to the render method above.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_15));
        }

        protected override void FrameworkInitialize() {
            // The order is base setup, string resources, control tree, then dependencies.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
        }

        public override int GetTypeHashCode() {
            return 1841732284;
        }
    }
}
