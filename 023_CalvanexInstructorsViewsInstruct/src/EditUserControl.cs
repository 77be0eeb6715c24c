/*
 * Renders the instructor edit form used as the edit and add dialog on the instructors page.
 * FrameworkInitialize registers __RenderTree as the control's render delegate, and that method
 * writes a form posting to the Edit action of the Instructors controller. The form holds a hidden
 * Id and three labelled rows: full name, position and subdivisions list. Each input carries a
 * data-bind attribute, so a Knockout view model fills and reads it on the client. The static
 * fields are shared by every instance of the control.
 */
namespace Calvanex.Instructors.Views.Instructors
{
    using Core.Mvc;
    using I18N;
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using ViewModels;

    /// <summary>
    /// Edit 
    /// </summary>
    public class EditUserControl : CalvanexViewUserControl<InstructorEditViewModel>
    {
        /// <summary>
        /// Initializes the <see cref="EditUserControl" /> class.
        /// </summary>
        static EditUserControl()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditUserControl" /> class.
        /// </summary>
        public EditUserControl()
        {
            // Ties this instance to the view path it is rendered from.
            AppRelativeVirtualPath = "~/Views/Instructors/Edit.ascx";

            // The static flag is set by the first instance in the application domain; no other
            // work runs here.
            if ((EditUserControl.__initialized == false))
            {
                EditUserControl.__initialized = true;
            }
        }

        /// <summary>
        /// Gets or sets the auto handlers.
        /// </summary>
        /// <value>
        /// The auto handlers.
        /// </value>
        [System.Obsolete]
        protected override int AutoHandlers
        {
            // The value is kept in a static field, so a set on one instance is seen by all
            // instances.
            get
            {
                return EditUserControl.__autoHandlers;
            }
            set
            {
                EditUserControl.__autoHandlers = value;
            }
        }

        /// <summary>
        /// Gets the application instance.
        /// </summary>
        /// <value>
        /// The application instance.
        /// </value>
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Gets the profile.
        /// </summary>
        /// <value>
        /// The profile.
        /// </value>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // The cast throws if the current profile is not a DefaultProfile.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Renders the control.
        /// </summary>
        /// <param name="__output">The __output.</param>
        /// <param name="parameterContainer">The parameter container.</param>
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer)
        {
            // Disposing the form at the end of the using block writes its closing tag, so the
            // hidden field and the whole table fall inside the form.
            using (Html.BeginForm("Edit", "Instructors"))
            {
// The data-bind key "Id" ties the hidden field to the Id of the row being edited, so a submit
// carries the right record.
__output.Write(Html.HiddenFor(m => m.Id, new Dictionary<string, object>{{"data-bind", "value: Id"}}));

                __output.Write("\n\t\n\t<table class=\"form-table\">\n\t\t<tr class=\"first\">\n\t\t\t<th>");
                __output.Write(Html.LabelFor(m => m.FullName, Instructor.FIO));

__output.Write("</th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");

__output.Write(Html.ValidationMessageFor(m => m.FullName));

__output.Write("</div>\n\t\t\t\t");
__output.Write(Html.TextBoxFor(m => m.FullName, new Dictionary<string, object>{{ "data-bind", "value: FullName" }}));

__output.Write("\t\t\t\t\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr>\n\t\t\t<th>");
__output.Write(Html.LabelFor(m => m.Instructor.Position, Instructor.Profession));

__output.Write("</th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");
__output.Write(Html.ValidationMessageFor(m => m.Instructor.Position));

__output.Write("</div>\n\t\t\t\t");

// The posted field name comes from the nested path Instructor.Position, while the client binding
// key is the flat name Position.
__output.Write(Html.TextBoxFor(m => m.Instructor.Position, new Dictionary<string, object>{{"data-bind", "value: Position"}}));

__output.Write("\t\t\t\t\n\t\t\t</td>\n\t\t</tr>\n        <tr class=\"last\">\n            <th>");
__output.Write(Html.LabelFor(m => m.Instructor.Subdivisions, Instructor.SubdivisionsList));

__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");

__output.Write(Html.ValidationMessageFor(m => m.Instructor.Subdivisions));

__output.Write("</div>\n                ");

// The fixed id "subdivisions-list" is what the page script looks up to attach its multiselect
// widget to this box.
__output.Write(Html.TextBoxFor(m => m.SubdivisionsList, new Dictionary<string, object>{{"id", "subdivisions-list"}, {"data-bind", "value: SubdivisionsList"}}));

__output.Write("\n            </td>\n        </tr>\n\t</table>\t\n");
            }

__output.Write("\t");
        }

        private void __BuildControlTree(EditUserControl __ctrl)
        {
// Output is produced by the render delegate instead of child controls.
__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderTree));
        }
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Passes the shared string resource with offset 0 before the render delegate is set.
            SetStringResourcePointer(EditUserControl.__stringResource, 0);
            __BuildControlTree(this);
        }

        private static bool __initialized;

        private static object __stringResource;

        private static int __autoHandlers;
    }
}
