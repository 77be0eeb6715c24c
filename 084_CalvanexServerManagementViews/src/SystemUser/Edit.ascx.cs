/*
 * Renders the edit form for a system user, built from SystemUserEditViewModel and posted to the
 * Edit action of the SystemUser controller. FrameworkInitialize hands __RenderTree to the control
 * as its render delegate, so all markup is written straight to the output stream at render time
 * rather than through child controls. Each input carries a data-bind attribute, so a client-side
 * view model can read and drive the fields, including hiding the subdivisions row while IsGlobal
 * is checked.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.ServerManagement.ViewModels;

namespace Calvanex.ServerManagement.Views.SystemUser {

    public class EditUserControl : CalvanexViewUserControl<SystemUserEditViewModel> {

        private static bool @__initialized;

        private static object @__stringResource;

        private static int @__autoHandlers;

        /// <summary>
        /// Setting the app-relative path lets relative URLs and resources resolve against the .ascx
        /// location.
        /// </summary>
        public EditUserControl() {
            this.AppRelativeVirtualPath = "~/Views/SystemUser/Edit.ascx";
            if (!@__initialized) {
                @__initialized = true;
            }
        }

        /// <summary>
        /// The backing field is static, so every instance of this control reads and writes the same
        /// value.
        /// </summary>
        [Obsolete()]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// The direct cast throws InvalidCastException if the configured profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // This is called before BeginForm so that client validation metadata is emitted for
            // the fields inside the form.
            Html.EnableClientValidation();

            // Disposing the MvcForm at the end of the using block writes the closing form tag
            // after the table.
            using (Html.BeginForm("Edit", "SystemUser")) {
                // MVC turns underscores in anonymous attribute names into hyphens, so data_bind
                // renders as a data-bind attribute.
                @__output.Write(Html.HiddenFor(m => m.Id, new { data_bind = "value: Id" }));
                @__output.Write("\n\n    <table class=\"form-table\">\n        <tr class=\"first\">\n" +
                     "            <th>");

                @__output.Write(Html.LabelFor(m => m.Login));
                @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-e" +
                     "rror\">");

                @__output.Write(Html.ValidationMessageFor(m => m.Login));
                @__output.Write("</div>\n                ");

                @__output.Write(Html.TextBoxFor(m => m.Login, new { data_bind = "value: Login" }));
                @__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");

                @__output.Write(Html.LabelFor(m => m.Password));
                @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-e" +
                     "rror\">");

                @__output.Write(Html.ValidationMessageFor(m => m.Password));
                @__output.Write("</div>\n                ");

                // PasswordFor does not echo the model value back, so the password fields come back
                // empty after a failed post.
                @__output.Write(Html.PasswordFor(m => m.Password, new { data_bind = "value: Password" }));
                @__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");

                @__output.Write(Html.LabelFor(m => m.ConfirmPassword));
                @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-e" +
                     "rror\">");

                @__output.Write(Html.ValidationMessageFor(m => m.ConfirmPassword));
                @__output.Write("</div>\n                ");

                @__output.Write(Html.PasswordFor(m => m.ConfirmPassword, new { data_bind = "value: ConfirmPassword" }));
                @__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");

                @__output.Write(Html.LabelFor(m => m.Email));
                @__output.Write("</th>\n            <td>\n                <div id=\"email-validation\" cla" +
                     "ss=\"calvanex-validation-error\">");

                @__output.Write(Html.ValidationMessageFor(m => m.Email));
                @__output.Write("</div>\n                ");

                @__output.Write(Html.TextBoxFor(m => m.Email, new { data_bind = "value: Email" }));
                // The row gets the "last" class only while IsGlobal is true, because the
                // subdivisions row below it is then hidden and this becomes the final visible row.
                @__output.Write("\n            </td>\n        </tr>\n        <tr data-bind=\"css: { las" +
                     "t: IsGlobal }\">\n            <th>");

                @__output.Write(Html.LabelFor(m => m.IsGlobal));
                @__output.Write("</th>\n            <td>\n                ");

                @__output.Write(Html.CheckBoxFor(m => m.IsGlobal, new { data_bind = "checked: IsGlobal", style="width: auto"}));
                @__output.Write("\n            </td>\n        </tr>\n        <tr class=\"last\" data-bi" +
                     "nd=\"visible: !IsGlobal()\">\n            <th>");

                @__output.Write(Html.LabelFor(m => m.SubdivisionsList));
                @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-er" +
                     "ror\">");

                @__output.Write(Html.ValidationMessageFor(m => m.SubdivisionsList));
                @__output.Write("</div>\n                ");

                // The explicit id replaces the default "SubdivisionsList" id, so the element can
                // be found as subdivisions-list.
                @__output.Write(Html.TextBoxFor(m => m.SubdivisionsList, new { id="subdivisions-list", data_bind = "value: SubdivisionsList" }));
                @__output.Write("\n            </td>\n        </tr>\n    </table>\n");
            }
        }

        private void @__BuildControlTree(EditUserControl @__ctrl) {
            // With a render delegate set, rendering this control runs __RenderTree instead of the
            // default rendering of child controls.
            @__ctrl.SetRenderMethodDelegate(new RenderMethod(this.@__RenderTree));
        }

        /// <summary>
        /// The base initialisation runs first, and only then is the render delegate attached
        /// through __BuildControlTree.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
        }

        static EditUserControl() {
        }
    }
}
