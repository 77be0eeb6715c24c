/*
 * Renders the placement edit form: a POST form to the Placement controller's Edit action that
 * holds a hidden Id and a labelled, validated Name text box, each with a knockout data-bind
 * attribute. FrameworkInitialize runs the base setup and then installs __RenderTree as the render
 * delegate, so all of the control's output comes from that one method.
 */
namespace Calvanex.Placements.Views.Placement {
    using System.Web;
    using System.Web.UI;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    public class EditUserControl : global::Calvanex.Core.Mvc.CalvanexViewUserControl<global::Calvanex.Placements.ViewModels.PlacementEditViewModel> {
        
        private static bool @__initialized;
        
        public EditUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Placement/Edit.ascx";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
        }
        
        private static object @__stringResource;
        
        /// <summary>
        /// Static, so a value set through AutoHandlers on one instance is seen by every instance of
        /// this class.
        /// </summary>
        private static int @__autoHandlers;
        
        [global::System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Placements.Views.Placement.EditUserControl.@__autoHandlers;
            }
            set {
                global::Calvanex.Placements.Views.Placement.EditUserControl.@__autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// This is a direct cast, so reading Profile throws InvalidCastException when
        /// Context.Profile is not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control @parameterContainer) {
            // Switched on before the form and its helpers are written, because the helpers read
            // this setting as they render.
            this.Html.EnableClientValidation();
            // The closing form tag is written when the using block disposes, so everything written
            // inside it ends up within the form, and autocomplete=off stops the browser from
            // offering saved values.
            using (global::System.Web.Mvc.Html.FormExtensions.BeginForm(this.Html, "Edit", "Placement", global::System.Web.Mvc.FormMethod.Post, new { autocomplete = "off" })) {
                // The bindings value: Id here and value: Name below tie these inputs to knockout
                // properties named Id and Name, the same names the Index page gives its table
                // column and its new-row object.
                @__output.Write(global::System.Web.Mvc.Html.InputExtensions.HiddenFor(this.Html, m => m.Placement.Id, new global::System.Collections.Generic.Dictionary<string, object> { { "data-bind", "value: Id" } }));
                @__output.Write("\n\t\n\t<table class=\"form-table\">\n\t\t<tr class=\"first last\">\n\t\t\t<th>");
                @__output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.Placement.Name));
                @__output.Write("</th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                @__output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, m => m.Placement.Name));
                @__output.Write("</div>\n\t\t\t\t");
                @__output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, m => m.Placement.Name, new global::System.Collections.Generic.Dictionary<string, object> { { "data-bind", "value: Name" }, { "style", "width:100%" } }));
                @__output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t</table>\n");
            }
            @__output.Write("\t\t\t\n\n\n\t");
        }
        
        private void @__BuildControlTree(EditUserControl @__ctrl) {
            // With this delegate in place, rendering the control calls __RenderTree instead of
            // rendering a child control collection.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }        

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Placements.Views.Placement.EditUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
