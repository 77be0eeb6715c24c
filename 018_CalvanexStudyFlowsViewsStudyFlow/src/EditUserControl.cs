/*
 * Renders the add/edit form for a study flow by writing HTML straight to the output writer. The
 * markup is a POST form to the StudyFlow controller's Edit action. Each field writes a label, a
 * validation-message slot and an input whose data-bind attribute ties it to a Knockout view model.
 * FrameworkInitialize registers __RenderTree as the render delegate, so all markup is produced at
 * render time rather than built as child controls. After the form closes, an inline script adds
 * three jQuery validation rules. Unobtrusive adapters switch these rules on by the same names as
 * the data-val-* attributes written on the inputs.
 */
namespace Calvanex.StudyFlows.Views.StudyFlow {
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
    using Calvanex;
    using Calvanex.Core;
    using Calvanex.UI;
    
    
    /// <summary>
    ///Represents a user control that contains the form for adding/editing <see cref="StudyFlows.ViewModels.StudyFlowEditViewModel"/>.
    ///</summary>
    public class EditUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<StudyFlows.ViewModels.StudyFlowEditViewModel> {
        
        /// <summary>
        /// Static, so it is set on the first construction in the application domain and shared by
        /// every instance afterwards.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Handed to SetStringResourcePointer in FrameworkInitialize with offset 0; being static,
        /// every instance passes the same reference.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Backing store for AutoHandlers; because it is static, a value set through one instance
        /// is seen by all instances.
        /// </summary>
        private static int __autoHandlers;
        
        /// <summary>
        /// Records the app-relative path of the view this control renders, which the base
        /// TemplateControl uses when resolving relative URLs.
        /// </summary>
        public EditUserControl() {
            this.AppRelativeVirtualPath = "~/Views/StudyFlow/Edit.ascx";
            if ((global::Calvanex.StudyFlows.Views.StudyFlow.EditUserControl.__initialized == false)) {
                global::Calvanex.StudyFlows.Views.StudyFlow.EditUserControl.__initialized = true;
            }
        }

        /// <summary>
        /// Reads and writes the static field, so the value belongs to the type rather than to a
        /// single control.
        /// </summary>
        [Obsolete()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.StudyFlows.Views.StudyFlow.EditUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.StudyFlows.Views.StudyFlow.EditUserControl.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Shortcut to the HttpApplication serving the current request; it dereferences Context, so
        /// it is only usable while a request is being processed.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Explicit cast of the request's profile; it throws InvalidCastException if the configured
        /// profile object is not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Invoked as the render delegate. The writes run strictly in sequence, so the order of
        /// calls is the order of the HTML, and moving a call moves its markup.
        /// </summary>
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            
            #line default
            #line hidden
            // Must run before the HtmlHelper calls below so that the helpers emit
            // client-validation attributes from model metadata, which the unobtrusive script
            // reads.
            this.Html.EnableClientValidation();

            #line 6 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
            
            // The using block disposes the MvcForm at its closing brace, which writes </form>;
            // autocomplete=off asks the browser not to autofill the fields.
            using (Html.BeginForm("Edit", "StudyFlow", FormMethod.Post, new { autocomplete = "off" }))
            {

            #line default
            #line hidden
            
            #line 8 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
             // MVC turns the underscore in data_bind into the hyphen of a data-bind attribute. The
             // hidden field round-trips StudyFlow.Id in the post while staying bound to the view
             // model's Id.
             __output.Write(Html.HiddenFor(m => m.StudyFlow.Id, new { data_bind = "value: Id" }));
            
            #line default
            #line hidden
            __output.Write("\r\n\r\n<table class=\"form-table\">\r\n    <tr class=\"first\">\r\n        <th>");

            
            #line 12 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Html.LabelFor(m => m.StudyFlow.Name));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n        <td>\r\n            <div class=\"calvanex-validation-error\">");

            
            #line 14 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
             __output.Write(Html.ValidationMessageFor(m => m.StudyFlow.Name));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n            ");

            
            #line 15 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Html.TextBoxFor(m => m.StudyFlow.Name, new { data_bind = "value: Name", style = "width:100%" }));
            
            #line default
            #line hidden
            __output.Write("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <th>");

            
            #line 19 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Html.LabelFor(m => m.StudyFlow.Description));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n        <td>\r\n            <div class=\"calvanex-validation-error\">");

            
            #line 21 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
             __output.Write(Html.ValidationMessageFor(m => m.StudyFlow.Description));
            
            #line default
            #line hidden
            // The textarea is written by hand; its name StudyFlow.Description lets model binding
            // map it to the nested property. It has no server-side value, so its text comes only
            // from the Knockout value binding.
            __output.Write(@"</div>
            <textarea style=""width:100%"" name=""StudyFlow.Description"" data-bind=""value: Description""
                data-val=""true""></textarea>
        </td>
    </tr>
    <tr>
        <th>");

            
            #line 26 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       // The header is a plain localized string rather than a <label for>, so clicking it does not
       // focus the date input.
       __output.Write(Calvanex.I18N.Domain.StudyFlow.BeginDate);
            
            #line default
            #line hidden
            __output.Write("</th>\r\n        <td class=\"date-span\">\r\n            <div class=\"calvanex-validation-error\">");

            
            #line 28 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
             __output.Write(Html.ValidationMessageFor(m => m.StudyFlow.BeginDate));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n            ");

            
            #line 29 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       // Fixed id and the period-picker class mark this as the begin date.
       // data-val-enddatelessthanbegin carries the message for the script's date-order rule, which
       // compares the view model's BeginDate and EndDate.
       __output.Write(Html.TextBoxFor(m => m.StudyFlow.BeginDate, new { id = "edit-begin-date", @class = "period-picker", data_bind = "value: BeginDate", data_val_enddatelessthanbegin = Calvanex.I18N.Calvanex.StudyFlow.BeginDateLimitError }));
            
            #line default
            #line hidden
            __output.Write("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <th>");

            
            #line 33 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Calvanex.I18N.Domain.StudyFlow.EndDate);
            
            #line default
            #line hidden
            __output.Write("</th>\r\n        <td class=\"date-span\">\r\n            <div class=\"calvanex-validation-error\">");

            
            #line 35 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
             __output.Write(Html.ValidationMessageFor(m => m.StudyFlow.EndDate));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n            ");

            
            #line 36 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       // Carries the same date-order rule and message as the begin date, so a bad pair is reported
       // beside whichever field is validated.
       __output.Write(Html.TextBoxFor(m => m.StudyFlow.EndDate, new { id = "edit-end-date", @class = "period-picker", data_bind = "value: EndDate", data_val_enddatelessthanbegin = Calvanex.I18N.Calvanex.StudyFlow.BeginDateLimitError })); 
            
            #line default
            #line hidden
            __output.Write("           \r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <th style=\"white-space: normal;" +
                    "\">");

            
            #line 41 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Html.LabelFor(m => m.StudyFlow.ShiftingProfilesEnabled));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n        <td class=\"checkbox\">\r\n            ");

            
            #line 43 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Html.CheckBoxFor(m => m.StudyFlow.ShiftingProfilesEnabled, new { data_bind = "checked: ShiftingProfilesEnabled" }));
            
            #line default
            #line hidden
            __output.Write("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <th style=\"white-space: normal;" +
                    "\">");

            
            #line 47 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Html.LabelFor(m => m.StudyFlow.ResetPrepareResultEnabled));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n        <td class=\"checkbox\">\r\n            ");

            
            #line 49 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Html.CheckBoxFor(m => m.StudyFlow.ResetPrepareResultEnabled, new { data_bind = "checked: ResetPrepareResultEnabled" }));
            
            #line default
            #line hidden
            __output.Write("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <th>");

            
            #line 52 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Calvanex.I18N.Domain.StudyFlow.CloudUrl);
            
            #line default
            #line hidden
            __output.Write("</th>\r\n        <td>\r\n            <div class=\"calvanex-validation-error\">");

            
            #line 54 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
             __output.Write(Html.ValidationMessageFor(m => m.StudyFlow.CloudUrl));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n            ");

            
            #line 55 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       // Knockout's enable: false disables the box, so the URL is shown but cannot be edited, and
       // under HTML form rules a disabled input is left out of the post.
       __output.Write(Html.TextBoxFor(m => m.StudyFlow.CloudUrl, new { data_bind = "value: CloudUrl, enable: false", style = "width:100%" }));
            
            #line default
            #line hidden
            __output.Write("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <th>");

            
            #line 59 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Html.LabelFor(m => m.StudyFlow.ResponsibleEmail));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n        <td>\r\n            <div class=\"calvanex-validation-error\">");

            
            #line 61 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
             __output.Write(Html.ValidationMessageFor(m => m.StudyFlow.ResponsibleEmail));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n            ");

            
            #line 62 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       // The box is enabled only while the view model's IsNotCloudFlow() is false. While it is
       // disabled, the email is shown but not posted.
       __output.Write(Html.TextBoxFor(m => m.StudyFlow.ResponsibleEmail, new { data_bind = "value: ResponsibleEmail, enable: !IsNotCloudFlow()", style = "width:100%" }));
            
            #line default
            #line hidden
            __output.Write("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <th style=\"white-space: normal;" +
                    "\">");

            
            #line 66 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Html.LabelFor(m => m.StudyFlow.NotifyOnce));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n        <td class=\"checkbox\">\r\n            ");

            
            #line 68 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Html.CheckBoxFor(m => m.StudyFlow.NotifyOnce, new { data_bind = "checked: NotifyOnce" }));
            
            #line default
            #line hidden
            __output.Write("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <th>");

            
            #line 71 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Html.LabelFor(m => m.ProfilesList));
            
            #line default
            #line hidden
            // The anchor shows the localized tooltip text through its title attribute when
            // hovered.
            __output.Write("<a class=\"profile-tooltip\" href=\"#\" title=\"");

            
            #line 71 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
                                                                               __output.Write(Calvanex.I18N.Domain.Profile.Tooltip);
            
            #line default
            #line hidden
            __output.Write("\">(?)</a></th>\r\n        <td>\r\n            <div class=\"calvanex-validation-error" +
                    "\">");

            
            #line 73 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
             __output.Write(Html.ValidationMessageFor(m => m.ProfilesList));
            
            #line default
            #line hidden
            __output.Write("</div>\t\r\n            ");

            
            #line 74 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       // The explicit id "profiles" replaces the default id the helper would derive from
       // ProfilesList.
       __output.Write(Html.TextBoxFor(m => m.ProfilesList, new { id = "profiles", data_bind = "value: ProfilesList" }));
            
            #line default
            #line hidden
            __output.Write("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <th>");

            
            #line 77 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Html.LabelFor(m => m.EmployeesList));
            
            #line default
            #line hidden
            __output.Write("<a class=\"profile-tooltip\" href=\"#\" title=\"");

            
            #line 77 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
                                                                                  __output.Write(Calvanex.I18N.Domain.Profile.Tooltip);
            
            #line default
            #line hidden
            __output.Write("\">(?)</a></th>\r\n        <td>\r\n            <div class=\"calvanex-validation-error" +
                    "\">");

            
            #line 79 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
             __output.Write(Html.ValidationMessageFor(m => m.EmployeesList));
            
            #line default
            #line hidden
            __output.Write("</div>\t\r\n            ");

            
            #line 80 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       // Uses Knockout's attr binding instead of value. The observable sets the value attribute,
       // but the user's edits are not written back to the observable; the posted form value still
       // carries them.
       __output.Write(Html.TextBoxFor(m => m.EmployeesList, new { id = "employees", data_bind = "attr: { \'value\': EmployeesList }" }));
            
            #line default
            #line hidden
            __output.Write("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <th>");

            
            #line 83 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Html.LabelFor(m => m.StudyFlow.DurationInHour));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n        <td>\r\n            <div class=\"calvanex-validation-error\">");

            
            #line 85 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
             __output.Write(Html.ValidationMessageFor(m => m.StudyFlow.DurationInHour));
            
            #line default
            #line hidden
            // The duration input is written by hand so that it can carry three client rules. The
            // regex ^-?[0-9]+$ accepts an optional minus and digits only: "12" and "-5" pass,
            // "4.5" fails. "-5" is then rejected by allowedvaluerange.
            __output.Write("</div>\r\n            <input\r\n                id=\"StudyFlow_DurationInHour\"\r\n        " +
                    "        name=\"StudyFlow.DurationInHour\"\r\n                type=\"text\"\r\n      " +
                    "          data-bind=\"value: D" +
                    "urationInHour\"\r\n                data-val=\"true\"\r\n                data-val-" +
                    "regex-pattern=\"^-?[0-9]+$\"\r\n                data-val-regex=\"");

            
            #line 93 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
                                                                              // Double quotes in the message become &quot; so they
                                                                              // cannot end the attribute early; a message
                                                                              // containing "x" is written as &quot;x&quot;.
                                                                              __output.Write(Model.NotNumberValidErrMsg.Replace("\"", "&quot;"));
            
            #line default
            #line hidden
            __output.Write("\"\r\n                data-val-durinhoursrequired=\"");

            
            #line 94 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
                                       // Same quote escaping as above, applied to the message for
                                       // the durinhoursrequired rule.
                                       __output.Write(Model.IsReqValidErrMsg.Replace("\"", "&quot;"));
            
            #line default
            #line hidden
            __output.Write("\"\r\n                data-val-allowedvaluerange=\"");

            
            #line 95 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
                                      // Message shown when the script's allowedvaluerange rule
                                      // fails for the duration.
                                      __output.Write(Calvanex.I18N.Calvanex.StudyFlow.DurationInHoursAllowedRange);
            
            #line default
            #line hidden
            __output.Write("\" />\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <th>");

            
            #line 98 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Html.LabelFor(m => m.StudyFlow.Location));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n        <td>\r\n            <div class=\"calvanex-validation-error\">");

            
            #line 100 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
             __output.Write(Html.ValidationMessageFor(m => m.StudyFlow.Location));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n            ");

            
            #line 101 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Html.TextBoxFor(m => m.StudyFlow.Location, new { data_bind = "value: Location" }));
            
            #line default
            #line hidden
            __output.Write("\r\n        </td>\r\n    </tr>\r\n    <tr class=\"last\">\r\n        <th>");

            
            #line 104 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Html.LabelFor(m => m.StudyFlow.NumberOfMembers));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n        <td>\r\n            <div class=\"calvanex-validation-error\">");

            
            #line 106 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
             __output.Write(Html.ValidationMessageFor(m => m.StudyFlow.NumberOfMembers));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n            ");

            
            #line 107 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
       __output.Write(Html.TextBoxFor(m => m.StudyFlow.NumberOfMembers, new { data_bind = "value: NumberOfMembers" }));
            
            #line default
            #line hidden
            // Closes the table; the brace that follows ends the using block and writes </form>, so
            // the script below sits outside the form.
            __output.Write("\r\n        </td>\r\n    </tr>\r\n</table>\r\n");

            
            #line 110 "..\..\Calvanex.StudyFlows.Views\StudyFlow\Edit.ascx"
}

            
            #line default
            #line hidden
            // The script adds three rules and registers each one with unobtrusive addBool. GetDate
            // takes the first non-digit in the value as the separator. Each segment of the view
            // model's ShortDatePattern that contains d, m or y picks the matching value segment,
            // and the month is reduced by one for JavaScript's zero-based months. Unparseable
            // dates pass the order rule. Duration must lie between 0 and 100 inclusive, and an
            // empty duration fails durinhoursrequired. Every rule fails when the element has no
            // bound view model.
            __output.Write(@"<script>
    function GetDate(shortDatePattern, date) {
        var separator = getSeparator(date);
        var shortDatePatternArr = shortDatePattern.split(separator);
        var dateArr = date.split(separator);
        var day = 0;
        var month = 0;
        var year = 0;

        for (var i = 0; i < shortDatePatternArr.length; i++) {
            if (shortDatePatternArr[i].toLowerCase().includes('d'))
                day = dateArr[i];

            if (shortDatePatternArr[i].toLowerCase().includes('m'))
                month = dateArr[i];

            if (shortDatePatternArr[i].toLowerCase().includes('y'))
                year = dateArr[i];
        }

        var result = new Date(year, month - 1, day);

        return result;
    }

    function getSeparator(dateStr) {
        var separator = """";
        for (var i = 0; i < dateStr.length; i++) {
            if (!(dateStr[i] >= '0' && dateStr[i] <= '9')) {
                separator = dateStr[i];
                break;
            }
        }
        return separator;
    }

    $.validator.addMethod('enddatelessthanbegin', function (value, element, params) {
        var vm = ko.dataFor(element);
        if (!vm)
            return false;
        var shortDatePattern = vm.ShortDatePattern();
        var beginDate = GetDate(shortDatePattern, vm.BeginDate());
        var endDate = GetDate(shortDatePattern, vm.EndDate());
        if (isNaN(beginDate) || isNaN(endDate))
            return true;

        if (beginDate <= endDate)
            return true;
        return false;
    });
    $.validator.unobtrusive.adapters.addBool(""enddatelessthanbegin"");

    $.validator.addMethod('allowedvaluerange', function (value, element, params) {
        var vm = ko.dataFor(element);
        if (!vm)
            return false;
        var durationInHours = Number(vm.DurationInHour());
        if (durationInHours < 0 || durationInHours > 100)
            return false;
        return true;
    });
    $.validator.unobtrusive.adapters.addBool(""allowedvaluerange"");

    $.validator.addMethod('durinhoursrequired', function (value, element, params) {
        var vm = ko.dataFor(element);
        if (!vm)
            return false;
        var durationInHoursStr = vm.DurationInHour()
        if (durationInHoursStr === """")
            return false;

        return true;
    });
    $.validator.unobtrusive.adapters.addBool(""durinhoursrequired"");
</script>");
        }
        
        /// <summary>
        /// Replaces child-control rendering with __RenderTree, so this control's output comes
        /// entirely from that method.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.StudyFlows.Views.StudyFlow.EditUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(__RenderTree));
        }
        
        /// <summary>
        /// The base initialization runs first. The string resource pointer is then set, and the
        /// render delegate is registered last, before any rendering can happen.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.StudyFlows.Views.StudyFlow.EditUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
