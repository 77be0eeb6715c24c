/*
 * Renders the edit form for a worker as an ASP.NET MVC user control typed to WorkerEditViewModel.
 * FrameworkInitialize hooks the render method into the control, and rendering then writes one form
 * that posts to the Edit action of the Worker controller. The form is a table of labelled inputs,
 * each with a validation message slot and a data-bind attribute for client-side binding. Two model
 * flags change the markup: RequiredWorkerNumber adds a required-field message to the number box,
 * and IsIntegrationEnabled adds a profiles row.
 */
namespace Calvanex.Workers.Views.Worker
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.UI;

    using Calvanex.Workers.I18N;
    using Calvanex.Briefing.Domain.Entities;
    using Calvanex.Workers.ViewModels;

    /// <summary>
    /// View control whose Model is a WorkerEditViewModel; every input below reads from Model.Worker
    /// or from extra list and id properties on the view model.
    /// </summary>
    public class EditUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Workers.ViewModels.WorkerEditViewModel>
    {
        /// <summary>
        /// Static, so the flag is shared by every instance of this control rather than held per
        /// request.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;

        private static int @__autoHandlers;

        
        /// <summary>
        /// Sets the virtual path so relative paths inside the control resolve against the Worker
        /// views folder.
        /// </summary>
        public EditUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/Worker/Edit.ascx";
            // The flag is only set here, once, by the first instance constructed in the process.
            if ((@__initialized == false))
            {
                @__initialized = true;
            }
        }
        
        
        /// <summary>
        /// Backed by a static field, so a value set through one instance is seen by all of them.
        /// </summary>
        [Obsolete()]
        protected override int AutoHandlers
        {
            get
            {
                return @__autoHandlers;
            }
            set
            {
                @__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Direct cast, so a Context.Profile of any other non-null type throws
        /// InvalidCastException.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void @__RenderTree(HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
        {
            // Client validation is switched on before the form opens so the validation rules of
            // the fields written inside it can be emitted when the form closes.
            Html.EnableClientValidation();
            // Disposing the form at the end of the using block writes the closing form tag after
            // the table.
            using (Html.BeginForm("Edit", "Worker"))
            {
                // Hidden id tells the Edit action which worker is posted; the underscore in
                // data_bind becomes a hyphen, giving a data-bind attribute.
                @__output.Write(Html.HiddenFor(m => m.Worker.Id, new { data_bind = "value: Id" }));
                @__output.Write("\n\n    <table class=\"form-table\">\n        <tr class=\"first\">\n            <th>");
                @__output.Write(Html.LabelFor(m => m.Worker.SecondName, Workers.SecondName));
                @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m => m.Worker.SecondName));
                @__output.Write("</div>\n                ");
                @__output.Write(Html.TextBoxFor(m => m.Worker.SecondName, new { data_bind = "value: SecondName" }));
                @__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
                @__output.Write(Html.LabelFor(m => m.Worker.Name, Workers.Name));
                @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m => m.Worker.Name));
                @__output.Write("</div>\n                ");
                @__output.Write(Html.TextBoxFor(m => m.Worker.Name, new { data_bind = "value: Name" }));
                @__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
                @__output.Write(Html.LabelFor(m => m.Worker.ThirdName, Workers.ThirdName));
                @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m => m.Worker.ThirdName));
                @__output.Write("</div>\n                ");
                @__output.Write(Html.TextBoxFor(m => m.Worker.ThirdName, new { data_bind = "value: ThirdName" }));
                @__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
                @__output.Write(Html.LabelFor(m => m.Worker.BirthDate, Workers.BirthDate));
                @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m => m.Worker.BirthDate));
                @__output.Write("</div>\n                ");
                // An explicit id replaces the one derived from the expression so page script can
                // find this box by a fixed name.
                @__output.Write(Html.TextBoxFor(m => m.Worker.BirthDate, new { @id = "editBirthDate", data_bind = "value: BirthDate" }));
                @__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
                @__output.Write(Html.LabelFor(m => m.Worker.BirthYear, Workers.BirthYear));
                @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m => m.Worker.BirthYear));
                @__output.Write("</div>\n                ");
                @__output.Write(Html.TextBoxFor(m => m.Worker.BirthYear, new { @id = "editBirthYear", data_bind = "value: BirthYear" }));
                @__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
                @__output.Write(Html.LabelFor(m => m.Worker.Subdivision, Workers.Subdivision));
                @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m => m.Worker.Subdivision));
                @__output.Write("</div>\n                ");
                // The posted value is SubdivisionId from this hidden field, while the error
                // message shown above belongs to Worker.Subdivision.
                @__output.Write(Html.HiddenFor(m => m.SubdivisionId, new { data_bind = "value: SubdivisionId" }));
                // This visible input has no name attribute, so the browser never posts it; script
                // must copy the chosen subdivision into the hidden field.
                @__output.Write("\n\t\t\t\t<input class=\"ui-autocomplete-input\" type=\"text\" id=\"subdivision-id\" />\n            </td>\n        </tr>\n        <tr>\n            <th>");
                @__output.Write(Html.LabelFor(m => m.Worker.Number, Workers.Number));
                @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m => m.Worker.Number));
                @__output.Write("</div>\n                ");
                // When true, the box also gets a data-val-required attribute holding the
                // Workers.RequiredWorkerNumber text; when false, the same box is written without
                // it.
                if (Model.RequiredWorkerNumber)
                {
                    @__output.Write(Html.TextBoxFor(m => m.Worker.Number, new { data_bind = "value: Number", data_val_required = Workers.RequiredWorkerNumber }));
                    @__output.Write("\n                 ");
                }
                else
                {
                    @__output.Write(Html.TextBoxFor(m => m.Worker.Number, new { data_bind = "value: Number" }));
                    @__output.Write("\n                 ");
                }
                // The header is plain text with a fixed id rather than a LabelFor label, so it is
                // not tied to any input by a for attribute.
                @__output.Write("</td>\n        </tr>\n        <tr>\n            <th id=\"edit-worker-primary-profession-label\">");
                @__output.Write(Workers.PrimaryProfession);
                @__output.Write(":</th>\n            <td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m => m.PrimaryProfession));
                @__output.Write("</div>\n                ");
                // As with subdivision, only the hidden PrimaryProfession field is posted; the
                // unnamed text input after it is for display and selection.
                @__output.Write(Html.HiddenFor(m => m.PrimaryProfession, new { data_bind = "value: PrimaryProfession" }));
                @__output.Write("\n\t\t\t\t<input type=\"text\" id=\"selected-primary-profession-id\" />\n\t\t\t</td>\n        </tr>\n        <tr>\n            <th>");
                @__output.Write(Html.LabelFor(m => m.Worker.IsTemporarilyAbsent, Workers.IsTemporarilyAbsent));
                @__output.Write("</th>\n            <td class=\"checkbox\">");
                @__output.Write(Html.CheckBoxFor(m => m.Worker.IsTemporarilyAbsent, new { data_bind = "checked: IsTemporarilyAbsent" }));
                @__output.Write("</td>\n        </tr>\n        ");
                if (Model.IsIntegrationEnabled)
                {
                    @__output.Write("<tr>\n        ");
                }
                else
                {
                    @__output.Write("<tr>\n        ");
                }
                @__output.Write("<th id=\"edit-worker-professions-label\">");
                @__output.Write(Workers.Professions);
                @__output.Write(":</th>\n            <td>\n                ");
                // Professions are posted as one ProfessionsList value, and the id passed here
                // replaces the default one so script can address this box.
                @__output.Write(Html.TextBoxFor(m => m.ProfessionsList, new { id = "selected-profesions-id", data_bind = "value: ProfessionsList" }));
                @__output.Write("\n            </td>\n        </tr>\n        ");
                // The profiles row exists only with integration enabled; without it, ProfilesList
                // is not part of the posted form at all.
                if (Model.IsIntegrationEnabled)
                {
                    // This header is a fixed literal in the markup, not text from the Workers
                    // resources.
                    @__output.Write("<tr>\n            <th>Профили:</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                    @__output.Write(Html.ValidationMessageFor(m => m.Worker.Profiles));
                    @__output.Write("</div>\n                ");
                    @__output.Write(Html.TextBoxFor(m => m.ProfilesList, new { id = "selected-profiles-id", data_bind = "value: ProfilesList" }));
                    @__output.Write("\n            </td>\n        </tr>\n        ");
                }
                @__output.Write("<tr>\n            <th>");
                @__output.Write(Html.LabelFor(m => m.Worker.Email, Workers.Email));
                @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m => m.Worker.Email));
                @__output.Write("</div>\n                ");
                @__output.Write(Html.TextBoxFor(m => m.Worker.Email, new { data_bind = "value: Email" }));
                // The last row carries the last class, matching the first class on the opening
                // row.
                @__output.Write("\n            </td>\n        </tr>\n        <tr class=\"last\">\n            <th>");
                @__output.Write(Html.LabelFor(m => m.Worker.WorkShift, Workers.WorkShift));
                @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m => m.Worker.WorkShift));
                @__output.Write("</div>\n                ");
                // The hidden field posts WorkShift while its client binding targets WorkShiftName;
                // the unnamed box after it is not posted.
                @__output.Write(Html.HiddenFor(m => m.WorkShift, new { data_bind = "value: WorkShiftName" }));
                @__output.Write("\n                <input type=\"text\" id=\"selected-workshift-id\" />\n            </td>\n        </tr>\n    </table>\n");
            }
        }
        
        private void @__BuildControlTree(Calvanex.Workers.Views.Worker.EditUserControl @__ctrl)
        {
            // Registers RenderTree as the render delegate, so rendering writes the markup above
            // straight to the output writer.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        /// <summary>
        /// Order matters: the base initializer runs first, then the string resource pointer is set,
        /// then the render delegate is hooked up.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Passes the shared static resource object with offset 0 to the base control before
            // the tree is built.
            base.SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
        }
    }
}
