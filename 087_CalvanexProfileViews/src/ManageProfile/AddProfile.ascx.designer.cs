using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace Calvanex.Profile.Views.ManageProfile {
    /// <summary>
    /// AddProfileUserControl
    /// </summary>
    public class AddProfileUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Profile.ViewModels.ManageProfileViewModel> {
        private static bool __initialized;

        private static object @__stringResource;

        private static int __autoHandlers;

        /// <summary>
        /// AddProfileUserControl.AddProfileUserControl
        /// </summary>
        public AddProfileUserControl() {
            #line hidden
            this.AppRelativeVirtualPath = "~/Views/ManageProfile/AddProfile.ascx";
            if ((global::Calvanex.Profile.Views.ManageProfile.AddProfileUserControl.@__initialized == false)) {
                global::Calvanex.Profile.Views.ManageProfile.AddProfileUserControl.@__initialized = true;
            }
        }
        
        private void __RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            
            #line default
            #line hidden
            
            #line 2 "~/Views/ManageProfile/AddProfile.ascx"
            using (Html.BeginForm("AddProfile", "ManageProfile", FormMethod.Post, new { @class="add-profile-form", autocomplete = "off" })) {
            
            #line default
            #line hidden
            
            #line 3 "~/Views/ManageProfile/AddProfile.ascx"
            @__output.Write(Html.HiddenFor(m => m.ProfileId));
            
            #line default
            #line hidden
            
            #line 4 "~/Views/ManageProfile/AddProfile.ascx"

            
            #line default
            #line hidden
            @__output.Write("\n\n    <table class=\"form-table\">\n        ");
            
            #line 6 "~/Views/ManageProfile/AddProfile.ascx"
            if (!Model.ExcludeForValritia) {
            
            #line default
            #line hidden
            @__output.Write("<tr data-bind=\"attr: { 'class': addProfileFirstRowClass }\">\n        ");
            
            #line 7 "~/Views/ManageProfile/AddProfile.ascx"
            } else {
            
            #line default
            #line hidden
            @__output.Write("<tr class=\"first last\">\n        ");
            
            #line 8 "~/Views/ManageProfile/AddProfile.ascx"
            }
            
            #line default
            #line hidden
            @__output.Write("<th>");
            
            #line 8 "~/Views/ManageProfile/AddProfile.ascx"
            @__output.Write(Html.LabelFor(m => m.Profile.Name));
            
            #line default
            #line hidden
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line 10 "~/Views/ManageProfile/AddProfile.ascx"
            @__output.Write(Html.ValidationMessageFor(m => m.Profile.Name));
            
            #line default
            #line hidden
            @__output.Write("</div>\n                ");
            
            #line 11 "~/Views/ManageProfile/AddProfile.ascx"
            @__output.Write(Html.TextBoxFor(m => m.Profile.Name,
                    new { data_bind = "value: newProfile().Name" }));
            
            #line default
            #line hidden
            @__output.Write("\n            </td>\n        </tr>\n        \n        ");
            
            #line 15 "~/Views/ManageProfile/AddProfile.ascx"
            if (!Model.ExcludeForValritia) {
            
            #line default
            #line hidden
            @__output.Write("<tr class=\"last row-with-checkbox\" data-bind=\"visible: isDefaultNode\">\n            <th>");
            
            #line 16 "~/Views/ManageProfile/AddProfile.ascx"
            @__output.Write(Html.LabelFor(m => m.Profile.IsGlobal));
            
            #line default
            #line hidden
            @__output.Write("</th>\n            <td>");
            
            #line 17 "~/Views/ManageProfile/AddProfile.ascx"
            @__output.Write(Html.CheckBoxFor(m => m.Profile.IsGlobal,
                         new { data_bind = "checked: newProfile().IsGlobal" }));
            
            #line default
            #line hidden
            @__output.Write("</td>\n        </tr>\n        ");
            
            #line 19 "~/Views/ManageProfile/AddProfile.ascx"
            }
            
            #line default
            #line hidden
            @__output.Write("</table>\n");
            
            #line 21 "~/Views/ManageProfile/AddProfile.ascx"
}
            
            #line default
            #line hidden
            
            #line 22 "~/Views/ManageProfile/AddProfile.ascx"
        }
        
        /// <summary>
        /// AddProfileUserControl.__BuildControlTree
        /// </summary>
        /// <param name="@__ctrl">The @__ctrl.</param>
        private void __BuildControlTree(global::Calvanex.Profile.Views.ManageProfile.AddProfileUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        /// <summary>
        /// AddProfileUserControl.FrameworkInitialize
        /// </summary>
        #pragma warning disable 1591
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Profile.Views.ManageProfile.AddProfileUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }

        /// <summary>
        /// AddProfileUserControl.AutoHandlers
        /// </summary>
        [global::System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Profile.Views.ManageProfile.AddProfileUserControl.@__autoHandlers;
            }
            set {
                global::Calvanex.Profile.Views.ManageProfile.AddProfileUserControl.@__autoHandlers = value;
            }
        }

        /// <summary>
        /// AddProfileUserControl.ApplicationInstance
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// AddProfileUserControl.Profile
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        #pragma warning restore 1591
    }
}
