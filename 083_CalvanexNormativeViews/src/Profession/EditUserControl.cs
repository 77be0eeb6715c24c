/*
 * Renders the profession edit form: a POST form to the Profession controller's Edit action with a
 * hidden Id, and a labelled Name text box with its validation message. FrameworkInitialize
 * installs __RenderTree as the render delegate, so the markup is written straight to the
 * HtmlTextWriter instead of through child controls. The data_bind attributes come out as
 * data-bind, because the MVC helpers turn underscores into hyphens. They tie the Id and Name
 * inputs to client view-model properties of the same names.
 */
namespace Calvanex.Normative.Views.Profession {
    using System;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Calvanex.Core.Mvc;
    using Calvanex.I18N;
    using Calvanex.Normative.ViewModels;
    
    
    public class EditUserControl : CalvanexViewUserControl<Calvanex.Normative.ViewModels.ProfessionEditViewModel> {
        


        private static bool @__initialized;

        private static object @__stringResource;

        private static int @__autoHandlers;
        
        public EditUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Profession/Edit.ascx";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
        }

        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }

        #region Code Blocks

		protected System.Web.HttpApplication ApplicationInstance {
			get {
				return this.Context.ApplicationInstance;
			}
		}

		/// <summary>
		/// The cast throws InvalidCastException when the context's profile is not a DefaultProfile,
		/// so this property only works under that profile configuration.
		/// </summary>
		protected new DefaultProfile Profile {
			get {
				return ((DefaultProfile)(base.Context.Profile));
			}
		}
		#endregion Code Blocks

        private void @__RenderTree(HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // Client validation is switched on before the form is begun, so the form and the Name
            // field below are rendered with client validation enabled.
            Html.EnableClientValidation();
            // Disposing the form writes its closing tag, so the hidden Id and the table must be
            // written inside this block to be posted. autocomplete="off" keeps the browser from
            // prefilling Name.
            using (Html.BeginForm("Edit", "Profession", FormMethod.Post, new {autocomplete="off"})) {
                @__output.Write(Html.HiddenFor(m => m.Id, new {data_bind="value: Id" }));@__output.Write("\n\t\n\t<table class=\"form-table\">\n\t\t<tr class=\"first last\">\n\t\t\t<th>");


@__output.Write(Html.LabelFor(m => m.Name));

@__output.Write("</th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");


@__output.Write(Html.ValidationMessageFor(m => m.Name));

@__output.Write("</div>\n\t\t\t\t");
// The Name input's value is bound both to the model, when rendered on the server, and to the
// client Name property, so a client-side view model can overwrite what the server rendered.
@__output.Write(Html.TextBoxFor(m => m.Name, new {data_bind="value: Name" }));@__output.Write(@"
			</td>
		</tr>
	</table>
");
            }
@__output.Write(@"			


	");
        }

        private void @__BuildControlTree(EditUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }

        /// <summary>
        /// Base initialization runs first, then the render delegate is set, so the control's output
        /// comes only from __RenderTree.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
