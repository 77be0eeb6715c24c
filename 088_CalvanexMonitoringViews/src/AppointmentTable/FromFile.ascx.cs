/*
 * Renders an upload form that posts multipart data to the Upload action of AppointmentTable, with
 * an alternative-name checkbox and an .xlsx file input bound to the view model's File property.
 * The constructor sets the control's virtual path. FrameworkInitialize then registers __RenderTree
 * as the render delegate, so the markup is written straight to the output at render time instead
 * of being built from child controls. The static fields are shared by every instance in the
 * application domain.
 */
namespace Calvanex.Monitoring.Views.AppointmentTable {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    
    
    public class FromFileUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Monitoring.ViewModels.AppointmentTableUploadFileViewModel> {
        
        /// <summary>
        /// Static flag that the first constructor call sets to true; later instances see it already
        /// set.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        /// <summary>
        /// AutoHandlers reads and writes this static field, so a value set through one instance is
        /// seen by all instances.
        /// </summary>
        private static int @__autoHandlers;
        
        public FromFileUserControl() {
            // Identifies the view markup this control renders.
            this.AppRelativeVirtualPath = "~/Views/AppointmentTable/FromFile.ascx";
            if ((Calvanex.Monitoring.Views.AppointmentTable.FromFileUserControl.@__initialized == false)) {
                Calvanex.Monitoring.Views.AppointmentTable.FromFileUserControl.@__initialized = true;
            }
        }
        
        [System.Obsolete()]
        protected override int @AutoHandlers {
            get {
                return Calvanex.Monitoring.Views.AppointmentTable.FromFileUserControl.@__autoHandlers;
            }
            set {
                Calvanex.Monitoring.Views.AppointmentTable.FromFileUserControl.@__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {
            // Called before BeginForm so that the form it opens collects client validation rules
            // for the fields inside it.
            this.Html.EnableClientValidation();
            // The using block writes the closing form tag on dispose, after every row is written.
            // The multipart enctype is needed for the chosen file to reach the server as an
            // HttpPostedFileBase.
            using (global::System.Web.Mvc.Html.FormExtensions.BeginForm(this.Html, "Upload", "AppointmentTable", global::System.Web.Mvc.FormMethod.Post, new {
                        id = "upload-appointment-table-from",
                        enctype = "multipart/form-data",
                        autocomplete = "off",
            })) {
            @__output.Write("<table class=\"form-table\">\r\n        <tr class=\"first\">\r\n            <th style=\"white-space" +
                    ": normal; width: 100%\">");
            @__output.Write(Calvanex.I18N.Calvanex.Appointment.ProfileAltrenativeNameTitle);
            // The checkbox has only an id and no name attribute, so its checked state is not part
            // of the posted form data.
            @__output.Write("</th>\r\n            <td class=\"checkbox\">\r\n                <input type=\"checkbox\" i" +
                    "d=\"alternative-name-modal\"/>\r\n            </td>\r\n        </tr>\r\n        <tr class=" +
                    "\"last\">\r\n            <th>");
            @__output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, ((global::System.Linq.Expressions.Expression<global::System.Func<global::Calvanex.Monitoring.ViewModels.AppointmentTableUploadFileViewModel, global::System.Web.HttpPostedFileBase>>)(m => m.File))));
            @__output.Write("</th>\r\n            <td>\r\n                <div class=\"calvanex-validation-error\">");
            // Shows any model error recorded for File, for example after a failed upload.
            @__output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, ((global::System.Linq.Expressions.Expression<global::System.Func<global::Calvanex.Monitoring.ViewModels.AppointmentTableUploadFileViewModel, global::System.Web.HttpPostedFileBase>>)(m => m.File))));
            @__output.Write("</div>\r\n                <div>");
            // Overriding type turns TextBoxFor's text input into a file picker. The accept value
            // only filters what the browser offers for selection.
            @__output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, ((global::System.Linq.Expressions.Expression<global::System.Func<global::Calvanex.Monitoring.ViewModels.AppointmentTableUploadFileViewModel, global::System.Web.HttpPostedFileBase>>)(m => m.File)), new {
                        id = "appointment-table-file",
                        type = "file",
                        accept = ".xlsx",
            }));
            @__output.Write("</div>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n");
 } 
        }
        
        private void @__BuildControlTree(Calvanex.Monitoring.Views.AppointmentTable.FromFileUserControl @__ctrl) {
            // Makes the control produce its output through __RenderTree rather than through a
            // child control collection.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        protected override void FrameworkInitialize() {
            // The base initialization runs first, and the render delegate is installed after it.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(Calvanex.Monitoring.Views.AppointmentTable.FromFileUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
