/*
 * Renders a form for editing a commission's name as a user control with no child controls.
 * FrameworkInitialize registers RenderTree as the render delegate, and RenderTree writes a POST
 * form to the Commission controller's EditCommission action with autocomplete off. The form holds
 * a hidden commission id, a validation message and a name text box.
 */
namespace Calvanex.Activity.Views.Commission {
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.UI;
    
    using Calvanex.Core.Mvc;
    
    using ViewModels;
    
    /// <summary>
    /// Форма редактирования наименования комиссии
    /// </summary>
    public class EditCommissionUserControl : CalvanexViewUserControl<CommissionEditViewModel> {
        private static bool initialized;
        private static object stringResource;
        private static int autoHandlers;

        public EditCommissionUserControl() {
            AppRelativeVirtualPath = "~/Views/Commission/EditCommission.ascx";
            // Only sets the flag; this control records no file dependencies.
            if (!initialized) {
                initialized = true;
            }
        }

        /// <summary>
        /// Uses a static field, so the value is shared by every instance of this control.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers {
            get {
                return autoHandlers;
            }
            set {
                autoHandlers = value;
            }
        }

        protected HttpApplication ApplicationInstance {
            get {
                return Context.ApplicationInstance;
            }
        }

        protected DefaultProfile Profile {
            get {
                // Direct cast; it throws InvalidCastException if the request profile is of another
                // type.
                return (DefaultProfile)Context.Profile;
            }
        }

        /// <summary>
        /// Метод рендеринг дочерних HTML-элементов страницы
        /// </summary>
        /// <param name="output">Поток вывода разметки</param>
        /// <param name="parameterContainer">Рендерингуемый элемент</param>
        private void RenderTree(HtmlTextWriter output, Control parameterContainer) {
            // Disposing the form at the end of the using block closes it, so the closing tag
            // follows the table.
            using (Html.BeginForm("EditCommission", "Commission", FormMethod.Post, new { AutoComplete = "off" })) {
                // The data-bind attributes tie the id and name fields to editCommissionId and
                // editCommissionName on whatever Knockout model the host page binds.
                output.Write(Html.HiddenFor(m => m.Commission.Id, new Dictionary<string, object>() { { "data-bind", "value: editCommissionId" } }));
                output.Write("\n\n\t<table class=\"form-table\">\n\t\t<tr class=\"first last\">\n\t\t\t<th>");
                output.Write(Html.LabelFor(m => m.Commission.Name));
                output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                // The validation message sits above the text box, inside the
                // calvanex-validation-error div.
                output.Write(Html.ValidationMessageFor(m => m.Commission.Name));
                output.Write("</div>\n\t\t\t\t");
                output.Write(Html.TextBoxFor(m => m.Commission.Name, new Dictionary<string, object>() { { "data-bind", "value: editCommissionName" }, { "style", "width:100%" } }));
                output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t</table>\n");
            }
            output.Write("\n\n\n\t");
        }

        private void BuildControlTree(EditCommissionUserControl control) {
            control.SetRenderMethodDelegate(RenderTree);
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The string resource pointer is set before BuildControlTree attaches the render
            // delegate.
            SetStringResourcePointer(stringResource, 0);
            BuildControlTree(this);
        }
    }
}
