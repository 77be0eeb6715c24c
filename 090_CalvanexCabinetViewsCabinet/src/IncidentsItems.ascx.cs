/*
 * Renders the body of the incidents list as a user control, with no master page and no file
 * dependencies. FrameworkInitialize sets a render delegate on the control itself. When the model
 * has items, that delegate builds a button list of Advert items, each linking to ShowIncident's
 * Index with its Id and the model's SessionId. When the model has no items, it writes a centred
 * fixed heading saying that nothing was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Calvanex.Briefing.UI;
using Calvanex.Cabinet.ViewModels;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Cabinet.Views.Cabinet {
    public class IncidentsItemsUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Cabinet.ViewModels.IncidentsItemsViewModel> {
        private static object __stringResource;
        private static int __autoHandlers;
        /// <summary>
        /// The flag is set but guards no work, since this control has no dependencies to wrap.
        /// </summary>
        private static bool __initialized = false;
        public IncidentsItemsUserControl() {
            base.AppRelativeVirtualPath = "~/Views/Cabinet/IncidentsItems.ascx";
            if ((__initialized == false)) {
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

        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            // Count() walks the whole sequence unless it is a collection. An empty sequence takes
            // the else branch, and a null Items throws.
            if (base.Model.Items.Count() > 0) {
                this.Html.ButtonsList(
                        base.Model.Items,
                        builder: (Advert i) => Url.Action("Index", "ShowIncident", new { area = "", id = i.Id, sessionId = base.Model.SessionId }),
                    attributes: new Dictionary<string, object> { 
                        { "id", "incidents-list" }, 
                        { "data-items-per-page", 4 },
                        { "column-count", 1 }
                    }
                );
            }
            else {
                // The fallback text for an empty result, written in place of the list.
                __output.Write("<center>\n\t\t<h1>По Вашему запросу ничего не найдено.</h1>\n\t</center>\n");
            }
        }

        private void __BuildControlTree(IncidentsItemsUserControl __ctrl) {
            // The delegate goes on the control itself rather than on content templates, because a
            // user control fills no master placeholders.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }

        /// <summary>
        /// No dependencies are added, unlike the pages, so only the string resources and the render
        /// delegate are set up.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
