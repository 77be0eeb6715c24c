/*
 * Renders the subdivision picker of the user login flow, or a notice when the model has no
 * subdivisions to choose from. FrameworkInitialize installs __RenderTree as the control's only
 * render method. On each render, __RenderTree checks Model.Subdivisions for any item and chooses
 * one of two outputs. With items, it writes a centred step-one header and a paged, two-column
 * button list. Without them, it writes a centred heading with the not-found text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Calvanex.Auth.ViewModels;
using System.Web.Mvc;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.UI;

namespace Calvanex.Auth.Views.AuthUser
{
    public class FilterSubdivisionsUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Auth.ViewModels.AuthUserSubdivisionViewModel>
    {
        private static bool __initialized;
        private static object __stringResource;
        private static int __autoHandlers;

        public FilterSubdivisionsUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/AuthUser/FilterSubdivisions.ascx";
            // The flag is static and guards nothing but itself, so the first instance sets it and
            // later instances skip the block.
            if (!__initialized)
            {
                __initialized = true;
            }
        }

        [System.Obsolete()]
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

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }

        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            // Any() only asks whether a first item exists, so a large sequence is not counted just
            // to choose the branch.
            if (Model.Subdivisions.Any())
            {
                {
                    __output.Write("<div class=\"text-center\">\n            ");

                    // The header is fixed at step 1 of the selection.
                    Html.StepHeader(1, Calvanex.Auth.I18N.Auth.SelectSubdivision);
                    __output.Write("</div>\n        ");

                    // The dictionary entries are passed to ButtonsList as attributes; the
                    // data-items-per-page of 10 and column-count of 2 set the list's paging and
                    // layout values.
                    Html.ButtonsList(Model.Subdivisions, new Dictionary<string, object>
                    {
                        {"id", "groups-list"},
                        {"data-items-per-page", 10},
                        {"column-count", 2}
                    });
                }
            }
            else
            {
                // This fallback shows no buttons, so the page offers no subdivision to post.
                __output.Write("<div style=\"text-align: center;\" >\n            <h1>");

                __output.Write(Calvanex.Auth.I18N.Auth.NoSubdivisionFound);
                __output.Write("</h1>\n        </div>\n");

            }
        }

        private void __BuildControlTree(FilterSubdivisionsUserControl __ctrl)
        {
            // The control has no parsed child controls, so this delegate is the only thing it
            // renders.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }
    }
}
