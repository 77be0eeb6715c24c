/*
 * Renders the work-shift edit form as a user control typed to WorkShiftEditViewModel.
 * FrameworkInitialize installs __RenderTree as the render delegate, so nothing is written until
 * the control renders. At that point it opens a POST form to the WorkShift controller's Edit
 * action holding a hidden Id and a validated Name text box. Both inputs carry data_bind
 * attributes, which MVC writes out as data-bind, so a Knockout model on the client fills and reads
 * them.
 */
namespace Calvanex.Subdivisions.Views.WorkShift
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using Calvanex.Subdivisions;
    using Calvanex.Subdivisions.ViewModels;
    using Calvanex.I18N.Briefing;
    using Calvanex.Core.Mvc;


    public class EditUserControl : CalvanexViewUserControl<WorkShiftEditViewModel>
    {
        /// <summary>
        /// Static, so it is shared by every instance; the constructor sets it on first construction
        /// and nothing else reads it.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        private static int __autoHandlers;

        public EditUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/WorkShift/Edit.ascx";
            if ((__initialized == false))
            {
                __initialized = true;
            }
        }

        /// <summary>
        /// Reads and writes a static field, so a value set through one instance is seen by all of
        /// them.
        /// </summary>
        [System.ObsoleteAttribute()]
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
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            // Called before the form opens so that the field helpers inside the form render with
            // client-side validation turned on.
            this.Html.EnableClientValidation();
            // The onkeypress handler returns false for key code 13 (Enter), so pressing Enter in
            // the Name box does not post the form. Disposing the using block writes the closing
            // form tag after the table.
            using (this.Html.BeginForm("Edit", "WorkShift", FormMethod.Post, new { onkeypress = "return event.keyCode!=13" }))
            {
                // Id travels as a hidden field so the Edit action can tell which shift is being
                // saved.
                __output.Write(this.Html.HiddenFor(m => m.Id, new { data_bind = "value: Id" }));
                __output.Write("\n\n    <table class=\"form-table\">\n        <tr class=\"last\">\n            <th>");
                __output.Write(this.Html.LabelFor(m => m.Name));
                __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                // The validation message sits in its own container above the text box, so errors
                // for Name show next to the field they belong to.
                __output.Write(this.Html.ValidationMessageFor(m => m.Name));
                __output.Write("</div>\n                ");
                __output.Write(this.Html.TextBoxFor(m => m.Name, new { data_bind = "value: Name" }));
                __output.Write("\n            </td>\n        </tr>\n    </table>\n");
            }
        }

        private void __BuildControlTree(Calvanex.Subdivisions.Views.WorkShift.EditUserControl __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__RenderTree));
        }

        /// <summary>
        /// Order matters: the base setup runs first, then the string resource pointer is set, and
        /// only then is the render delegate attached.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
