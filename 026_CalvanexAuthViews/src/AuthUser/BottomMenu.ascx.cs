/*
 * Renders the bottom menu of the subdivision step as a single exit button, whose target form
 * depends on two model values. If Destination is anything other than PreshiftBriefing, the button
 * posts to ResetSession on AuthUser with IsAboutToExit set. In the pre-shift briefing case,
 * DisallowExit chooses between a form with empty action and controller names and one that posts to
 * DeactivateMode on PreshiftBriefing. FrameworkInitialize installs __RenderTree as the control's
 * render method, and the model supplies all of its output.
 */
using System;
using Calvanex.Auth.ViewModels;
using Calvanex.Briefing.UI;
using Calvanex.UI.Mvc;

namespace Calvanex.Auth.Views.AuthUser
{
    public class BottomMenuUserControl : System.Web.Mvc.ViewUserControl<AuthUserSubdivisionViewModel>
    {
        /// <summary>
        /// These fields are static, so their values are shared by every instance of the control.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        private static int __autoHandlers;

        public BottomMenuUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/AuthUser/BottomMenu.ascx";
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
            // Any destination other than PreshiftBriefing, including the default value of the
            // enum, takes this branch.
            if (Model.Destination != SplashscreenButtons.PreshiftBriefing)
            {
                Html.BottomMenu(m =>
                {
                    // The view model with IsAboutToExit set to true is handed to MenuForm, so the
                    // reset request can tell an exit from other session resets.
                    m.MenuForm("ResetSession", "AuthUser", new AuthUserResetSessionViewModel { IsAboutToExit = true }, () => {
                        m.BriefingSubmit(Calvanex.Auth.I18N.Auth.Exit, new { @class = "go-back-button" });
                    });
                });
            }
            else
            {
                Html.BottomMenu(m =>
                {
                    // The check is an equality with true, so only an exact true reaches the first
                    // form, and every other value falls through to DeactivateMode.
                    if (Model.DisallowExit == true)
                    {
                        // Both pre-shift forms carry the same PreshiftBriefing route value and the
                        // same exit-multiple button; they differ only in action and controller.
                        m.MenuForm(String.Empty, String.Empty, new { PreshiftBriefing = "PreshiftBriefing" }, () => {
                            m.BriefingSubmit(Calvanex.Auth.I18N.Auth.Exit, new { @class = "exit-multiple" });
                        });
                    }
                    else
                    {
                        m.MenuForm("DeactivateMode", "PreshiftBriefing", new { PreshiftBriefing = "PreshiftBriefing" }, () =>
                        {
                            m.BriefingSubmit(Calvanex.Auth.I18N.Auth.Exit, new {@class = "exit-multiple"});
                        });
                    }
                });
            }
        }

        private void __BuildControlTree(BottomMenuUserControl __ctrl)
        {
            // Without this delegate the control would render nothing, because it has no parsed
            // child markup.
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
