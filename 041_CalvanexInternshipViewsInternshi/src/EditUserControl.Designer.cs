namespace Calvanex.Internship.Views.Internship {
    using System;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class EditUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Internship.Models.EditInternshipViewModel> {
        
        private static bool __initialized;

        private static object __stringResource;

        private static int __autoHandlers;


        /// <summary>
        ///Constructor. Records the virtual path for the control.
        ///</summary>
        public EditUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Internship/Edit.ascx";
            if ((global::Calvanex.Internship.Views.Internship.EditUserControl.__initialized == false)) {
                global::Calvanex.Internship.Views.Internship.EditUserControl.__initialized = true;
            }
        }

        [Obsolete]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Internship.Views.Internship.EditUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Internship.Views.Internship.EditUserControl.__autoHandlers = value;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///Helper to build the template content tree
        ///</summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            using (System.Web.Mvc.Html.FormExtensions.BeginForm(this.Html, "Edit", "Internship")) {
                __output.Write(System.Web.Mvc.Html.InputExtensions.HiddenFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, int>>)(m => m.Id)), new {
                    data_bind = "value: Id"
                }));
                __output.Write("\n\t\n\t<table class=\"form-table\">\n\t\t<tr class=\"first\">\n\t\t\t<th>");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, int>>)(m => m.WorkerId))));
                __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<span data-bind=\"text: Worker\"></span>\n\t\t\t\t");
                __output.Write(System.Web.Mvc.Html.InputExtensions.HiddenFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, int>>)(m => m.WorkerId))));
                __output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr>\n\t\t\t<th>");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, string>>)(m => m.Profession))));
                __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<span data-bind=\"text: Profession\"></span>\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr>\n\t\t\t<th>");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, System.DateTime>>)(m => m.StartDate))));
                __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, System.DateTime>>)(m => m.StartDate))));
                __output.Write("</div>\n\t\t\t\t");
                __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, System.DateTime>>)(m => m.StartDate)), new {
                    Id = "editDialogStartDate",
                    data_bind = "value: StartDate",
                    @class = "input-date"
                }));
                __output.Write("\t\t\t\t\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr>\n\t\t\t<th>");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, System.DateTime>>)(m => m.EndDate))));
                __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, System.DateTime>>)(m => m.EndDate))));
                __output.Write("</div>\n\t\t\t\t");
                __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, System.DateTime>>)(m => m.EndDate)), new {
                    Id = "editDialogEndDate",
                    data_bind = "{ value: EndDate, attr: {'data-val-daterange-min': StartDate} }",
                    data_val_daterange_message = global::Calvanex.Internship.I18N.Internship.EndDateCantBeEarlierThenStartDate,
                    @class = "input-date"
                }));
                __output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr>\n\t\t\t<th>");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, int>>)(m => m.ShiftCount))));
                __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, int>>)(m => m.ShiftCount))));
                __output.Write("</div>\n\t\t\t\t");
                __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, int>>)(m => m.ShiftCount)), new {
                    data_bind = "value: ShiftCount"
                }));
                __output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr>\n\t\t\t<th>");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, int>>)(m => m.MentorId))));
                __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, int>>)(m => m.MentorId))));
                __output.Write("</div>\n\t\t\t\t");
                __output.Write(System.Web.Mvc.Html.InputExtensions.HiddenFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, int>>)(m => m.MentorId))));
                __output.Write("\n\t\t\t\t<input type=\"text\" id=\"edit-internship-mentor\" data-bind=\"value: Mentor\" />\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr>\n\t\t\t<th>");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, string>>)(m => m.ResponsibleInstructors))));
                __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, string>>)(m => m.ResponsibleInstructors))));
                __output.Write("</div>\n\t\t\t\t");
                __output.Write(System.Web.Mvc.Html.InputExtensions.HiddenFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, string>>)(m => m.ResponsibleInstructors)), new {
                    @class = "clear-on-reset-hidden",
                    data_multiple_input = "edit-internship-instructor"
                }));
                __output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr>\n\t\t\t<th>");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, System.DateTime>>)(m => m.ExamPlannedDate))));
                __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, System.DateTime>>)(m => m.ExamPlannedDate))));
                __output.Write("</div>\n\t\t\t\t");
                __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, System.DateTime>>)(m => m.ExamPlannedDate)), new {
                    Id = "editDialogExamPlannedDate",
                    data_bind = "{value: ExamPlannedDate, attr: {'data-val-daterange-min': EndDate} }",
                    data_val_daterange_message = global::Calvanex.Internship.I18N.Internship.ExamDateCantBeEarlierThenEndDate,
                    @class = "input-date"
                }));
                __output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr class=\"last\">\n\t\t\t<th>");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, bool>>)(m => m.Finished))));
                __output.Write("</th>\n\t\t\t<td class=\"checkbox\">\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, bool>>)(m => m.Finished))));
                __output.Write("</div>\n\t\t\t\t");
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<global::Calvanex.Internship.Models.EditInternshipViewModel, bool>>)(m => m.Finished)), new {
                    data_bind = "checked: Finished"
                }));
                __output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t</table>\n\n\t<script type=\"text/javascript\">\n\t\tfunction initEditDialogControls(dialog) {\n\t\t\tdialog.find('.input-date').datepicker();\n\n\t\t\tvar internshipId = dialog.find('#Id').val();\n\t\t\tif (internshipId) {\n\t\t\t\t$.post('");
                __output.Write(this.Url.Action("GetInternshipPersonIds"));
                __output.Write("',\n\t\t\t\t\t{ internshipId: internshipId },\n\t\t\t\t\tfunction (data) {\n\t\t\t\t\t\tdialog.find(\"#WorkerId\").val(data.WorkerId);\n\t\t\t\t\t\tdialog.find(\"#MentorId\").val(data.MentorId);\n\n                        var multiselect = $('#edit-internship-instructor').data('multiselect');\n                        $.each(data.ResponsibleInstructors, function (i, obj) {\n                            var element = $.grep(multiselect._selectedOptions, function (e) {\n                                return e.optionValue === obj.optionValue;\n                            })[0];\n\n                            if (!element) {\n                                var item = { label: obj.label, value: obj.optionValue, optionValue: obj.optionValue, userData: 1 };\n                                multiselect.createSelectedListElementForInput(item);\n                            }\n                        });\n\t\t\t\t\t}\n\t\t\t\t);\n\t\t\t}\n\n\t\t\tvar mentorTextEdit = dialog.find('#edit-internship-mentor');\n\t\t\tmentorTextEdit.combobox({\n\t\t\t\tsource: function (request, response) {\n\t\t\t\t\t$.post(\n\t\t\t\t\t\t'");
                __output.Write(this.Url.Action("LookupWorker"));
                __output.Write("',\n\t\t\t\t\t\t{ filter: request.term, exceptIds: mentorTextEdit.parents(\"form\").find(\"#WorkerId\").val() },\n\t\t\t\t\t\tresponse);\n\t\t\t\t}\n\t\t\t});\n\t\t\tmentorTextEdit.bind('autocompleteselect', function (ev, ui) {\n\t\t\t    ev.preventDefault();\n\t\t\t    var form = $(this).parents(\"form\");\n\t\t\t    form.find(\"#MentorId\").val(ui.item.value);\n\t\t\t    form.find(\"#edit-internship-mentor\").val(ui.item.label);\n\t\t\t});\n\t\t\tmentorTextEdit.on('input', function (ev, ui) {\n\t\t\t\t$(this).parents(\"form\").find(\"#MentorId\").val(null);\n\t\t\t});\n\n\t\t\tvar instructorTextEdit = dialog.find('#edit-internship-instructor');\n            instructorTextEdit.multiselect({\n                url: '");
                __output.Write(this.Url.Action("LookupInstructor"));
                __output.Write("',\n                separator: ';',\n                manualLoad: true,\n                createOnEnter: false\n            });\n\n\t\t\t// Handling keyboard 'Up' and 'Down' buttons to prevent inserting Id on text box\n\t\t\t$.each([mentorTextEdit, instructorTextEdit], function (index, value) {\n\t\t\t\tvalue.bind('autocompletefocus', function (ev, ui) {\n\t\t\t\t\tev.preventDefault();\n\t\t\t\t});\n\t\t\t});\n\t\t}\n    </script>\n\n");
            }
            __output.Write("\t");
        }
        
        private void __BuildControlTree(global::Calvanex.Internship.Views.Internship.EditUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        ///Callback invoked during setup of the view
        ///</summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Internship.Views.Internship.EditUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
