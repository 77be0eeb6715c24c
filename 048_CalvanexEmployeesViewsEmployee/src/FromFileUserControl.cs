/*
 * Renders an ASP.NET MVC form for importing employees from a CSV file, bound to
 * EmployeeFromFileViewModel. FrameworkInitialize registers __RenderTree as the render delegate, so
 * at render time that method writes table rows, model-bound inputs and an inline script straight
 * to the output writer. The form posts multipart data to the FromFile action of Employee and
 * targets a hidden iframe, so the response lands in that frame instead of replacing the page.
 * Study-flow and LDAP rows appear only when the model's flags allow them, and the script wires the
 * group picker, a study-flow multiselect and an optional required check on submit.
 */
namespace Calvanex.Employees.Views.Employee {
    
    using System;
    using System.Collections.Generic;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Collections.Generic;
    using FluentNHibernate.Conventions;
    using Calvanex;
    using Calvanex.Core;
    using Calvanex.Core.Mvc;
    using Calvanex.Domain;
    using Calvanex.I18N;
    using Calvanex.UI;
    using CalvanexStaticStrings = global::Calvanex.I18N.Calvanex;
    
    
    /// <summary>
    /// Model, Html and Url come from the CalvanexViewUserControl base; Model is dereferenced while
    /// rendering, so a null model fails at the AllowStudyFlows check.
    /// </summary>
    public class FromFileUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Employees.ViewModels.EmployeeFromFileViewModel> {
        #pragma warning disable
        /// <summary>
        /// Static, so it is shared by every instance; the first constructor call sets it and only
        /// the constructor reads it.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Static string resource handle handed to SetStringResourcePointer in FrameworkInitialize
        /// with offset 0.
        /// </summary>
        private static object __stringResource;
        /// <summary>
        /// Backing store for the AutoHandlers override; because it is static, a value set through
        /// one instance is seen by all.
        /// </summary>
        private static int __autoHandlers;
        #pragma warning restore
        
        public FromFileUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Employee/FromFile.ascx";
            if ((global::Calvanex.Employees.Views.Employee.FromFileUserControl.__initialized == false)) {
                global::Calvanex.Employees.Views.Employee.FromFileUserControl.__initialized = true;
            }
        }
        
        /// <summary>
        /// Reads and writes the static __autoHandlers field rather than per-instance state.
        /// </summary>
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Employees.Views.Employee.FromFileUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Employees.Views.Employee.FromFileUserControl.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Casts Context.ApplicationInstance to the base HttpApplication type.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Explicit cast, so it throws InvalidCastException if Context.Profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes all markup in document order, mixing literal HTML with helper output, so
        /// reordering any Write call changes the emitted page.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // Enabled before BeginForm so the form and field helpers that follow emit client-side
            // validation data.
            this.Html.EnableClientValidation();

            // Disposing the using block closes the form, so everything written inside is form
            // content; multipart enctype is what lets the file input upload.
            using (Html.BeginForm("FromFile", "Employee", FormMethod.Post, new { id = "employee-csv-from", target = "employee-csv-fake-frame", enctype = "multipart/form-data", autocomplete = "off" })) {
                
            
                
            @__output.Write("<table id=\"csv-import-form\" class=\"form-table\">\r\n    <tr class=\"first\">\r\n        <th>");
            
            @__output.Write(this.Html.LabelFor(m => m.GroupId, CalvanexStaticStrings.Employee.Groups));
            
            @__output.Write("</th>\r\n        <td>\r\n            ");
            
            // The id select-group-from-file is the InputId handed to ScrollingTab in the script,
            // so the picker writes the chosen group here.
            @__output.Write(this.Html.HiddenFor(m => m.GroupId, new { id = "select-group-from-file" }));
            
            @__output.Write("\r\n           \r\n            ");
            // The view and button ids set here are referenced again by ScrollingTab's options, so
            // both places must change together; Locale is the current UI culture name, for example
            // "de-DE".
            global::Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.VirtualScrolling(this.Html, new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions {
                Id = "scrolling-group-fromfile-view", 
                ButtonLinkId = "scrolling-group-fromfile-btn", 
                ButtonLinkTitle = CalvanexStaticStrings.Employee.GroupManySelect, 
                ViewOnly = true, 
                Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
            });
            
            @__output.Write("</td>\r\n    </tr>\r\n\r\n     <tr>\r\n        <th>");
            
            @__output.Write(this.Html.LabelFor(m => m.DoNotAddAppointmentsToGroup, CalvanexStaticStrings.Employee.DoNotAddAppointmentsToGroup));
            
            @__output.Write("</th>\r\n        <td>\r\n            ");
            @__output.Write( this.Html.CheckBoxFor(m => m.DoNotAddAppointmentsToGroup, new Dictionary<string, object> { {"style", "width: auto"} }));
            
            @__output.Write("\r\n        </td>\r\n    </tr>\r\n\r\n    <tr>\r\n        <th>");
            
            @__output.Write(this.Html.LabelFor(m => m.UseAlternativeProfileName, CalvanexStaticStrings.Employee.UseProfilesAlternativeName));
            
            @__output.Write("</th>\r\n        <td>\r\n            ");
            @__output.Write( this.Html.CheckBoxFor(m => m.UseAlternativeProfileName, new Dictionary<string, object> { {"style", "width: auto"} }));
            
            @__output.Write("\r\n        </td>\r\n    </tr>\r\n    \r\n    ");
             // When AllowStudyFlows is false this row is skipped, and the script's selector for
             // #from-file-studyflow-ids then matches nothing.
             if (Model.AllowStudyFlows) {
            @__output.Write("<tr>\r\n        <th>");
            
            @__output.Write(this.Html.LabelFor(m => m.StudyFlowIds));
            
            @__output.Write("</th>\r\n        <td>\r\n            <div>\r\n                ");
            
            // Becomes the multiselect in the script, which joins picked values with ";".
            @__output.Write(this.Html.TextBoxFor(m => m.StudyFlowIds, new { id = "from-file-studyflow-ids", @class = "custom-validate-field" }));
            
            // ValidationMessageFor emits a span inside this div, and the submit handler writes its
            // message to #studyflow-validation-message>span.
            @__output.Write("\r\n            </div>\r\n            <div id=\"studyflow-validation-message\" class=\"calvanex-validation-error\">");
            
            @__output.Write(this.Html.ValidationMessageFor(m => m.StudyFlowIds));
            
            @__output.Write("</div>\r\n        </td>\r\n    </tr>\r\n    ");
            }
            @__output.Write("<tr \r\n        ");
             // Exact negation of the LDAP condition below, so class last goes to the CSV row only
             // when no LDAP rows follow; an empty AuthSchemes, for example, makes the file row
             // last.
             if (Model.AuthSchemes.IsEmpty() || !Model.AllowLdapOperations || Model.ExcludeForValritia) {
            @__output.Write("class=\"last\"");
            }
            @__output.Write("\r\n        >\r\n        <th>");
            
            @__output.Write(this.Html.LabelFor(m => m.CsvFile));
            
            @__output.Write("</th>\r\n        <td>\r\n            <div>");
            
            // type file replaces the text input type so the browser shows a file chooser, and
            // accept .csv narrows that chooser to CSV files.
            @__output.Write(this.Html.TextBoxFor(m => m.CsvFile, new { type = "file", style = "width:100%", accept = ".csv" }));
            
            @__output.Write("</div>\r\n            <div id=\"file-validation-message\" class=\"calvanex-validation-error\">");
            
            @__output.Write(this.Html.ValidationMessageFor(m => m.CsvFile));
            
            @__output.Write("</div>\r\n        </td>\r\n    </tr>\r\n\r\n    ");
             // LDAP rows need at least one auth scheme, LDAP operations allowed and
             // ExcludeForValritia false.
             if (!Model.AuthSchemes.IsEmpty() && Model.AllowLdapOperations && !Model.ExcludeForValritia) {
            @__output.Write("<tr class=\"last\">\r\n        <th>");
            
            @__output.Write(this.Html.LabelFor(m => m.Ldap));
            
            @__output.Write("</th>\r\n        <td>\r\n            ");
            // Binds the checkbox to ldapEnabled, which the next row's visible binding also reads,
            // so the auth-scheme row shows only while it is checked.
            @__output.Write( this.Html.CheckBoxFor(m => m.Ldap, new Dictionary<string, object> { {"style", "width: auto"}, {"data-bind", "checked: ldapEnabled"} }));
            
            @__output.Write("\r\n        </td>\r\n    </tr>\r\n    \r\n    <tr data-bind=\"visible: ldapEnabled\" class=\"last\">\r\n        <th>");
            
            @__output.Write(this.Html.LabelFor(m => m.AuthSchemeId, CalvanexStaticStrings.Employee.AuthSchemes));
            
            @__output.Write("</th>\r\n        <td>\r\n            ");
            
            // Model.AuthSchemes serves both as dropdown items and in the emptiness checks, so it
            // must be a sequence of SelectListItem.
            @__output.Write(this.Html.DropDownListFor(m => m.AuthSchemeId, Model.AuthSchemes, new { style = "width: 400px", id = "from-file-auth-scheme-combobox" }));
            
            @__output.Write("\r\n        </td>\r\n    </tr>\r\n    ");
            }
            @__output.Write("</table>\r\n");
            }
            // Written after the form closes; the iframe's name matches the form target, and the
            // dialog captured here is the same #from-file-dialog passed as DialogId below.
            @__output.Write("<iframe id=\"employee-csv-fake-frame\" name=\"employee-csv-fake-frame\" style=\"display: none\"></iframe>\r\n\r\n<script type=\"text/javascript\">\r\n    $(function () {\r\n        var studyflow = $('#from-file-studyflow-ids'),\r\n            dialog = $('#from-file-dialog');\r\n\r\n        function showValidateMessage(validationMessageSelector, message) {\r\n            $(validationMessageSelector).text(message);\r\n        }\r\n\r\n        ");
            
             // Configures the group-picker tab with the ids rendered above; ButtonLinkId,
             // ScrollingViewId and InputId must stay in step with those elements.
             global::Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.ScrollingTab(this.Html, new Calvanex.UI.LearningCenter.Helpers.ScrollingTabOptions {
                ButtonLinkId = "scrolling-group-fromfile-btn",
                PostUrl = "/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser",
                DialogId = "from-file-dialog",
                TabId = "group-tree-tab-from-file",
                ScrollingId = "scrolling-group-fromfile",
                ScrollingViewId = "scrolling-group-fromfile-view",
                InputId = "select-group-from-file",
                SelectWhenOpen = true
            });
            
            @__output.Write("\r\n\r\n        studyflow.multiselect({\r\n            url: '");
            
            // Resolves LookupStudyFlowIds on the current controller, giving the multiselect the
            // URL it queries.
            @__output.Write(Url.Action("LookupStudyFlowIds"));
            
            // Once an item is picked the study-flow error text is cleared; unbind before bind
            // keeps a second run from attaching a duplicate handler.
            @__output.Write("',\r\n            createOnEnter: false,\r\n            separator: \";\"\r\n        });\r\n\r\n        studyflow.unbind(\"multiselect-selected\").bind(\"multiselect-selected\", function (ev, elem) {\r\n            $(\"#studyflow-validation-message>span\").text(\"\");\r\n        });\r\n\r\n        $('form').on('submit', function (e) {\r\n            ");
            
             // Server-side switch: the required check is emitted into the submit handler only when
             // IsStudyFlowRequiredEnabled, otherwise the handler just returns true.
             if (Model.IsStudyFlowRequiredEnabled) {
            // On an empty value the script cancels submit, hides the loader, clears the dialog's
            // in-progress flag and re-enables its buttons so the user can retry.
            @__output.Write("\r\n                var sfValue = studyflow.val();\r\n                if (!sfValue) {\r\n                    e.preventDefault();\r\n                    $.Calvanex.hideLoader();\r\n                    dialog.data('in-progress', false).parent().find('.calvanex-dialog-buttonpane button').olimpbutton('option', 'disabled', false);\r\n                    showValidateMessage(\"#studyflow-validation-message>span\", '");
            
            // The message is built on the server by inserting the StudyFlows name into the
            // FieldIsRequired format, then written inside a single-quoted script string.
            @__output.Write(string.Format(CalvanexStaticStrings.Employee.FieldIsRequired, CalvanexStaticStrings.Employee.StudyFlows));
            
            @__output.Write("');\r\n                    return false;\r\n                }\r\n            ");
            
            }
            
            @__output.Write("\r\n\r\n            return true;\r\n        });\r\n    });\r\n</script>");
        }
        
        /// <summary>
        /// Registers __RenderTree as the render delegate, so rendering runs that method for this
        /// control.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.Employees.Views.Employee.FromFileUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        /// <summary>
        /// Base initialization runs first, then the string resource pointer is set, and last the
        /// render delegate is attached, all before any rendering.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Employees.Views.Employee.FromFileUserControl.__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
