/*
 * Renders the worker selection list through a single render method attached during
 * FrameworkInitialize. When the model has workers, it shows a step 1 header and a two-column
 * buttons list of them. If there are none, it falls back to SelectWorkersInfo, shown as a
 * TwoColumn list whose entries put text in a circle. If neither has entries, it writes a fixed
 * nothing-found heading.
 */
using Calvanex.Auth.ViewModels;
using Calvanex.Auth.I18N;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Calvanex.Auth.Views.AuthUser
{
    public class WorkersUserControl : ViewUserControl<AuthUserIndexViewModel>
    {
        private static bool __initialized = false;

        private static object __stringResource = null;

        private static int __autoHandlers;

        /// <summary>
        /// The backing field is static, so the value is shared by every instance of this control.
        /// </summary>
        [global::System.Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return WorkersUserControl.__autoHandlers;
            }
            set
            {
                WorkersUserControl.__autoHandlers = value;
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Records the control's app-relative path; the initialization flag is only ever set here.
        /// </summary>
        public WorkersUserControl()
        {
            this.AppRelativeVirtualPath = @"~/Views/AuthUser/Workers.ascx";
            if ((global::Calvanex.Auth.Views.AuthUser.WorkersUserControl.__initialized == false))
            {
                global::Calvanex.Auth.Views.AuthUser.WorkersUserControl.__initialized = true;
            }
        }

        /// <summary>
        /// Model.Workers must not be null, because Any is called on it directly, whereas a null
        /// SelectWorkersInfo is treated the same as an empty one.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            if (Model.Workers.Any())
            {
                __output.Write("<div class=\"text-center\">\n            ");
                global::Calvanex.Briefing.UI.StepExtensions.StepHeader(this.Html, 1, "Выберите свои фамилию, имя, отчество из списка");
                __output.Write("</div>\n        ");
                // Both branches use id workers-list, 10 items per page and 2 columns, so either
                // source renders into an element with the same id and paging attributes.
                global::Calvanex.Briefing.UI.ButtonsListExtensions.ButtonsList(this.Html, this.Model.Workers, new Dictionary<string, object>
                {
                    { "id", "workers-list" },
                    { "data-items-per-page", 10 },
                    { "column-count", 2 }
                });
            }
            else if (this.Model.SelectWorkersInfo != null && this.Model.SelectWorkersInfo.Any())
            {
                __output.Write("<div class=\"text-center\">\n            ");
                global::Calvanex.Briefing.UI.StepExtensions.StepHeader(this.Html, 1, "Выберите свои фамилию, имя, отчество из списка");
                __output.Write("</div>\n        ");
                // The fallback uses the longer overload to pass ButtonListType.TwoColumn and a
                // textInCircle flag, leaving its other options null.
                global::Calvanex.Briefing.UI.ButtonsListExtensions.ButtonsList(this.Html, this.Model.SelectWorkersInfo, null, null, null, global::Calvanex.Briefing.UI.ButtonListType.TwoColumn,
                    new Dictionary<string, object> { { "id", "workers-list" }, { "data-items-per-page", 10 }, { "column-count", 2 } },
                    null, new Dictionary<string, object> { { "textInCircle", true } });
            }
            else
            {
                __output.Write("<div style=\"text-align: center;\" >\n            <h1>По Вашему запросу ничего не найдено.</h1>\n        </div>\n");
            }
        }

        private void __BuildControlTree(global::Calvanex.Auth.Views.AuthUser.WorkersUserControl __ctrl)
        {
            // The control renders through this delegate rather than through child controls.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(WorkersUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
        #pragma warning restore 1591
    }
}
