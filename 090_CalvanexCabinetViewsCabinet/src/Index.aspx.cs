/*
 * Renders a fallback page inside CabinetLayout that shows only a fixed heading saying that no
 * materials are available for review. It derives from the untyped ViewPage and never reads a
 * model. The Briefing_Content template is built from one literal control rather than a render
 * delegate, so its markup never changes. Construction and FrameworkInitialize follow the same
 * dependency pattern as the other cabinet pages.
 */
using System;
using System.Web.Mvc;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.UI;
using Calvanex.Cabinet.ViewModels;

namespace Calvanex.Cabinet.Views.Cabinet {
    public class IndexPage : System.Web.Mvc.ViewPage, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        private static object __stringResource;
        private static object __fileDependencies;
        private static int __autoHandlers;
        /// <summary>
        /// Static per type, so only the first instance wraps the dependency list.
        /// </summary>
        private static bool __initialized = false;
        public IndexPage() {
            base.AppRelativeVirtualPath = "~/Views/Cabinet/Index.aspx";
            if ((__initialized == false)) {
                string[] dependencies;
                dependencies = new string[] {
                        "/Views/Shared/CabinetLayout.master",
                        "~/Views/Cabinet/Index.aspx"};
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

        private void __BuildControlTree(IndexPage __ctrl) {
            this.MasterPageFile = "/Views/Shared/CabinetLayout.master";
            this.InitializeCulture();
            System.Web.UI.IParserAccessor __parser;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" "));
            // This is the only template registered, so no page-specific styles are added.
            this.AddContentTemplate("Briefing_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_20)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        private void __BuildControl__bctrl_20(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The inline style sets a 36pt font and a 460px top margin. Because the text is a
            // literal, the heading is built the same way on every request.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t<h1 class=\"materials-absent-text\" style=\"font-size: 36pt; margin-top:460px" +
                    ";\">Отсутствуют материалы для ознакомления</h1>\n"));
        }

        /// <summary>
        /// Base setup comes first, then string resources, the tree and finally the dependencies.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
        }

        public override int GetTypeHashCode() {
            return 2139686432;
        }
    }
}
