/*
 * Renders the employee add and edit form as hand-written HTML carrying Knockout data-bind
 * attributes, followed by an inline script that runs the form in the browser. FrameworkInitialize
 * makes RenderTree the render method. RenderTree writes the tab headers and the five sections
 * inside an MVC form, then calls RenderScript, which writes the script after the form closes. On
 * the server, the model decides which optional sections exist and supplies the labels, validation
 * messages and action URLs spliced into the output. In the browser, a Knockout model bound to the
 * form holds the field values and read-only flags, and a separate global viewModel holds three
 * checkbox flags. onOpen must copy form values into viewModel before onSubmit validates, posts the
 * collected fields and maps any returned errors onto inputs and tabs.
 */
namespace Calvanex.Employees.Views.Employee
{
    using System;
    using System.Collections.Generic;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.UI;
    using Core.Mvc;
    using Calvanex.UI.LearningCenter.Helpers;
    using ViewModels;

    using ApplicationInstance = System.Web.HttpApplication;
    using EmployeeResources = global::Calvanex.I18N.Calvanex.Employee;
    using ErrorResources = global::Calvanex.I18N.Calvanex.Error;
    using MessageResources = global::Calvanex.I18N.Core.Messages;
    using DomainEmployeeResources = global::Calvanex.I18N.Domain.Employee;

    /// <summary>
    /// View control typed to EmployeeEditViewModel, so Model is that view model throughout
    /// rendering. Html and Url come from the base class; they produce the labels, inputs,
    /// validation messages and action URLs written below.
    /// </summary>
    public class EditUserControl : CalvanexViewUserControl<EmployeeEditViewModel>
    {
        /// <summary>
        /// Static, so the value behind AutoHandlers is shared by every instance of this control in
        /// the application domain, not held per render.
        /// </summary>
        private static int autoHandlers;

        /// <summary>
        /// Sets the virtual path the control reports as its source, so it is identified as the
        /// Employee Edit view even though its markup is produced in code.
        /// </summary>
        public EditUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Employee/Edit.ascx";
        }

        /// <summary>
        /// Reads and writes the shared static field. A value set through any instance is what every
        /// other instance returns.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers
        {
            get { return autoHandlers; }
            set { autoHandlers = value; }
        }

        /// <summary>
        /// Typed accessor for the current HttpApplication, read from the request context on each
        /// access.
        /// </summary>
        protected ApplicationInstance ApplicationInstance
        {
            get { return (ApplicationInstance)Context.ApplicationInstance; }
        }

        /// <summary>
        /// Hides the inherited Profile with a DefaultProfile-typed one. The direct cast throws
        /// InvalidCastException if the context's profile is of another type.
        /// </summary>
        protected new DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        /// <summary>
        /// Calls the base initialization first, then registers RenderTree as the render delegate.
        /// From then on, rendering the control produces exactly what RenderTree writes to the
        /// output.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetRenderMethodDelegate(RenderTree);
        }

        /// <summary>
        /// Writes the entire form in tab order: tab headers, hidden inputs, the employee data,
        /// company, education, additional information and settings sections, the change-history
        /// hover block, and finally the script. Employee data is tab 0, company tab 1 and education
        /// tab 2, which is what the client code assumes when it jumps to a tab after a validation
        /// failure.
        /// </summary>
        private void RenderTree(HtmlTextWriter output, Control parameterContainer)
        {
            // Must run before the helpers below. It makes TextBoxFor, HiddenFor and the others
            // emit the data-val-* attributes that jQuery unobtrusive validation reads, and
            // form.valid() in ClientFormValidate depends on those attributes.
            Html.EnableClientValidation();
            // Everything written inside the using block lands inside the form with id
            // employee-edit-form, and disposing the form writes its closing tag. The script
            // reaches the form's Knockout model through ko.dataFor on this id, so the id must not
            // change. onSubmit cancels its triggering event and posts the collected values itself
            // instead of letting the form post.
            using (Html.BeginForm("Edit", "Employee", FormMethod.Post, new { id = "employee-edit-form" }))
            {
                // Tab indices 0 to 4 follow section order. The last string of each item must equal
                // the id of the anchor div written below, because initVerticalTabs scrolls to '#'
                // plus a tab's anchor attribute. Only the first item passes true in the fourth
                // position. The additional-information tab gets an extra argument that is true
                // exactly when EmployeeAdditionalPropertiesMap is empty: 0 entries give true, 3
                // entries give false.
                var tabs = new List<TabAnchorItem>
                {
                    new TabAnchorItem(0, EmployeeResources.EmployeeData, "employee-details-icon", true, "anchor-employee-data"),
                    new TabAnchorItem(1, EmployeeResources.Company, "organizations-icon", false, "anchor-employee-company"),
                    new TabAnchorItem(2, EmployeeResources.Education, "education-icon", false, "anchor-employee-education"),
                    new TabAnchorItem(3, EmployeeResources.Additional, "additional-information-icon", false, Model.EmployeeAdditionalPropertiesMap.Count < 1, "anchor-employee-additional-information"),
                    new TabAnchorItem(4, EmployeeResources.Settings, "settings-icon", false, "anchor-employee-settings")
                };
                // Writes the tab header markup from the list before any section content.
                TabsHelper.VerticalTabs(Html, tabs);

                // These hidden inputs carry values that are not edited on the form but must
                // round-trip. Id, Login and Password are bound to the form's Knockout model, and
                // onSubmit reads them back from that model, not from the inputs.
                output.Write("<div class=\"hidden-inputs\">\n    ");
                output.Write(Html.HiddenFor(m => m.Employee.Id, new Dictionary<string, object> { { "data-bind", "value: Id" } }));
                output.Write("\n    ");
                output.Write(Html.HiddenFor(m => m.Employee.Login, new Dictionary<string, object> { { "data-bind", "value: Login" } }));
                output.Write("\n    ");
                output.Write(Html.HiddenFor(m => m.Employee.Password, new Dictionary<string, object> { { "data-bind", "value: Password" } }));
                // The requirement flags and LdapSchemeId are literal inputs with defaults of false
                // and 0. Their value bindings fill them from the Knockout observables, and the
                // client code reads those observables, such as IsSnilsRequirementEnabled(), to
                // decide which fields are mandatory. IsNew starts as False and onOpen sets it to
                // True for a new employee; the appointment and profile loaders read this input's
                // value. The hidden confirm-dialog div becomes the content of the
                // reset-confirmation dialog.
                output.Write(
                    "\n    <input data-bind=\"value: LdapSchemeId\" id=\"Employee_LdapSchemeId\" name=\"Employee.LdapSchemeId\" type=\"hidden\" value=\"0\" />" +
                    "\n    <input data-bind=\"value: IsSnilsRequirementEnabled\" id=\"IsSnilsRequirementEnabled\" type=\"hidden\" value=\"false\" />" +
                    "\n    <input data-bind=\"value: IsBirthdayRequirementEnabled\" id=\"IsBirthdayRequirementEnabled\" type=\"hidden\" value=\"false\" />" +
                    "\n    <input data-bind=\"value: IsAppointmentRequirementEnabled\" id=\"IsAppointmentRequirementEnabled\" type=\"hidden\" value=\"false\" />" +
                    "\n    <input data-bind=\"value: IsCompanyRequirementEnabled\" id=\"IsCompanyRequirementEnabled\" type=\"hidden\" value=\"false\" />" +
                    "\n    <input data-bind=\"value: IsStudyFlowRequiredEnabled\" id=\"IsStudyFlowRequiredEnabled\" type=\"hidden\" value=\"false\" />" +
                    "\n    <input id=\"IsNew\" name=\"IsNew\" type=\"hidden\" value=\"False\" /> " +
                    "\n</div>\n\n<div id=\"float-tip\"></div>" +
                    "\n<div id=\"confirm-dialog\" style=\"display:none\">" +
                    "\n    <div class=\"dialog-text\">");
                // Question text shown in the reset-confirmation dialog that
                // showResettingPersonalDialogInfo opens.
                output.Write(EmployeeResources.ConfirmResettingPersonalData);
                // v-tabs-content is the scrolling container that initVerticalTabs watches, and
                // each section is an anchor-mark div directly under v-tab-block. On scroll, the
                // tab marked active is the last one whose section top is at or above scrollTop:
                // with offsets 0, 420 and 900 and scrollTop 500, the second tab becomes active.
                // These updates are throttled to one per animation frame by a ticking flag kept in
                // the container's data.
                output.Write(
                    "</div>\n</div>\n\n<div class=\"v-tabs-content\">" +
                    "\n    <div class=\"v-tab-block show\">" +
                    "\n        \n        <!-- Данные работника -->\n" +
                    "\n        <div id=\"anchor-employee-data\" class=\"anchor-mark\">" +
                    "\n            <div class=\"v-tab-caption\">");
                output.Write(EmployeeResources.EmployeeData);
                // Every personal-data block follows one pattern: its CSS class and its input's
                // enable binding both require the field's IsReadOnlyX() to be false and
                // DateOfConfirmPersonalData() to be empty. Once a confirmation date is set, each
                // such field is disabled whatever its own flag says. resetPersonalDataConfirmation
                // clears the date, which lifts that part of the lock through the bindings.
                output.Write(
                    "</div>" +
                    "\n            <div class=\"block-flex block-edit calvanex-input-employee\">" +
                    "\n                <div data-bind=\"css: !IsReadOnlySurname() && !DateOfConfirmPersonalData() ? 'employee-absent-reason' : 'employee-absent-reason-disabled'\" class=\"employee-surname\">" +
                    "\n                    <div class=\"title\">");
                // The anchor around the asterisk has tabindex -1, so keyboard focus skips it; its
                // title shows the required-field hint.
                output.Write(Html.LabelFor(m => m.Employee.Surname));
                output.Write("<a class=\"employee-tooltip\" href=\"#\" title=\"");
                output.Write(EmployeeResources.RequiredField);
                output.Write("\" tabindex=\"-1\"><span class=\"employee-marker-required-field\">*</span></a></div>\n                    ");
                // MVC turns the underscore in data_bind into a hyphen, producing data-bind. The
                // readonly attribute and the enable binding are driven together, so a locked field
                // is both read-only and disabled. The attr binding keeps the default
                // Employee_Surname id, which resizeAddDialogInputs and the server-error map
                // select.
                output.Write(Html.TextBoxFor(m => m.Employee.Surname, new { data_bind = "value: Surname, attr: { id: 'Employee_Surname', readonly: IsReadOnlySurname }, enable: !IsReadOnlySurname() && !DateOfConfirmPersonalData()" }));
                output.Write("\n                    <div class=\"calvanex-validation-error-new-form\">");
                // The message sits inside the wrapper div that clearValidationError searches for
                // under each input's parent, so this wrapper must stay in the same parent as the
                // input.
                output.Write(Html.ValidationMessageFor(m => m.Employee.Surname));
                output.Write(
                    "</div>\n                </div>" +
                    "\n                <div data-bind=\"css: !IsReadOnlyName() && !DateOfConfirmPersonalData() ? 'employee-absent-reason' : 'employee-absent-reason-disabled'\" class=\"employee-name\">" +
                    "\n                    <div class=\"title\">");
                output.Write(Html.LabelFor(m => m.Employee.Name));
                output.Write("<a class=\"employee-tooltip\" href=\"#\" title=\"");
                output.Write(EmployeeResources.RequiredField);
                output.Write("\" tabindex=\"-1\"><span class=\"employee-marker-required-field\">*</span></a></div>\n                    ");
                // Same locking pattern as Surname. Employee_Name is also the target for the Name
                // key in the server-error map and for the NameLengthInvalid code.
                output.Write(Html.TextBoxFor(m => m.Employee.Name, new { data_bind = "value: Name, attr: { readonly: IsReadOnlyName }, enable: !IsReadOnlyName() && !DateOfConfirmPersonalData()" }));
                output.Write("\n                    <div class=\"calvanex-validation-error-new-form\">");
                output.Write(Html.ValidationMessageFor(m => m.Employee.Name));
                output.Write(
                    "</div>\n                </div>\n            </div>" +
                    "\n            <div class=\"block-flex block-edit calvanex-input-employee\">" +
                    "\n                <div data-bind=\"css: !IsReadOnlyGivenName() && !DateOfConfirmPersonalData() ? 'employee-absent-reason' : 'employee-absent-reason-disabled'\" class=\"employee-givenname\">" +
                    "\n                    <div class=\"title\">");
                // Given name has no required marker. Apart from attributes MVC emits for it, only
                // the GivenNameLengthInvalid code returned by the server marks it.
                output.Write(Html.LabelFor(m => m.Employee.GivenName));
                output.Write("</div>\n                    ");
                output.Write(Html.TextBoxFor(m => m.Employee.GivenName, new { data_bind = "value: GivenName, attr: { readonly: IsReadOnlyGivenName }, enable: !IsReadOnlyGivenName() && !DateOfConfirmPersonalData()" }));
                output.Write("\n                    <div class=\"calvanex-validation-error-new-form\">");
                output.Write(Html.ValidationMessageFor(m => m.Employee.GivenName));
                // In JavaScript, ! binds tighter than ==, so !DateOfConfirmPersonalData() == true
                // is the same test as !DateOfConfirmPersonalData(). The pattern recurs in later
                // blocks. The datepicker classes switch to their disabled variants together with
                // the field.
                output.Write(
                    "</div>\n                </div>" +
                    "\n                <div id=\"employee-birthday-container\" data-bind=\"css: !IsReadOnlyBirthday() && !DateOfConfirmPersonalData() == true ? 'employee-absent-reason calvanex-input-icon-datepicker' : 'employee-absent-reason-disabled calvanex-input-icon-datepicker-disabled'\">" +
                    "\n                    <div class=\"title\">");
                // The label still targets the Employee_Birthday id that the hand-written input
                // below uses, so the highlight defaults can find it by id.
                output.Write(Html.LabelFor(m => m.Employee.Birthday));
                // The asterisk wrapper only switches between two classes based on
                // IsBirthdayRequirementEnabled(); whether the marker is visible depends on the
                // styles for those classes.
                output.Write(
                    "\n                        <div data-bind=\"css: IsBirthdayRequirementEnabled() == true ? 'employee-birthday-requirement-enabled' : 'employee-birthday-requirement-disabled'\">" +
                    "\n                            <a class=\"employee-tooltip\" href=\"#\" title=\"");
                output.Write(EmployeeResources.RequiredField);
                // Birthday is written by hand, not with TextBoxFor, so it can carry the custom
                // data-val-isrequiredbirthdayswitchablevalidator attribute. The addBool adapter in
                // the script turns that attribute into a rule that reads
                // IsBirthdayRequirementEnabled() at validation time. The id and name must stay
                // Employee_Birthday and Employee.Birthday, because the IMask setup, the datepicker
                // calls and the server-error map select them.
                output.Write(
                    "\" tabindex=\"-1\"><span class=\"employee-marker-required-field\">*</span></a>" +
                    "\n                        </div>\n                    </div>" +
                    "\n                    <input id=\"Employee_Birthday\"\r" +
                    "\n                           type=\"text\"\r" +
                    "\n                           name=\"Employee.Birthday\" \r" +
                    "\n                           data-bind=\"value: Birthday, enable: !IsReadOnlyBirthday() && !DateOfConfirmPersonalData()\" \r" +
                    "\n                           data-val=\"true\" \r" +
                    "\n                           data-val-isrequiredbirthdayswitchablevalidator='");
                // The attribute value is the message shown when the rule fails: the generic
                // required-field message with the Birthday caption substituted.
                output.Write(string.Format(EmployeeResources.FieldIsRequired, EmployeeResources.Birthday));
                output.Write("'>\n                    <div class=\"calvanex-validation-error-new-form\">");
                output.Write(Html.ValidationMessageFor(m => m.Employee.Birthday));
                // Login and Password bind to the top-level model properties, not to Employee.
                // onSubmit posts the same observable under both Employee.Login and Login, and
                // likewise for Password, so both model paths receive the value.
                output.Write(
                    "</div>\n                </div>\n            </div>" +
                    "\n            <div class=\"block-flex block-edit calvanex-input-employee\">" +
                    "\n                <div data-bind=\"css: !IsReadOnlyLogin() && !DateOfConfirmPersonalData() == true ? 'employee-absent-reason' : 'employee-absent-reason-disabled'\" class=\"employee-login\">" +
                    "\n                    <div class=\"title\">");
                // The label targets the default id of the top-level Login; the textbox below
                // replaces that id with login-name.
                output.Write(Html.LabelFor(m => m.Login));
                output.Write("</div>\n                    ");
                // The explicit id login-name replaces the default. onOpen uses it to enable the
                // LDAP button, resizeAddDialogInputs widens it, and server errors such as Login,
                // LoginAlreadyTaken and LoginLengthInvalid are mapped to it.
                output.Write(Html.TextBoxFor(m => m.Login, new { id = "login-name", data_bind = "value: Login, attr: { readonly: IsReadOnlyLogin }, enable: !IsReadOnlyLogin() && !DateOfConfirmPersonalData()" }));
                output.Write("\n                    <div class=\"calvanex-validation-error-new-form\">");
                output.Write(Html.ValidationMessageFor(m => m.Login));
                output.Write(
                    "</div>\n                </div>" +
                    "\n                <div data-bind=\"css: !IsReadOnlyPassword() && !DateOfConfirmPersonalData() == true ? 'employee-absent-reason' : 'employee-absent-reason-disabled'\" class=\"employee-password\">" +
                    "\n                    <div class=\"title\">");
                // The regenerate-password wrapper below switches its class with the same lock
                // condition as the password field.
                output.Write(Html.LabelFor(m => m.Password));
                output.Write(
                    "</div>" +
                    "\n                    <div data-bind=\"css: !IsReadOnlyPassword() && !DateOfConfirmPersonalData() == true ? 'regenerate-password' : 'regenerate-password-disabled'\">" +
                    "\n                    ");
                // Id login-password is where regeneratePassword writes the new value. It also sets
                // the Password observable, so the binding and the posted value agree.
                output.Write(Html.TextBoxFor(m => m.Password, new { id = "login-password", data_bind = "value: Password, attr: { readonly: IsReadOnlyPassword }, enable: !IsReadOnlyPassword() && !DateOfConfirmPersonalData()" }));
                // The regenerate icon changes its class when disabled, and regeneratePassword then
                // does nothing.
                output.Write(
                    "\n                    <i id=\"regenerate-password\" onclick=\"regeneratePassword()\" data-bind=\"css: !IsReadOnlyPassword() && !DateOfConfirmPersonalData() == true ? 'synchronize-icon' : 'synchronize-icon-disabled'\"></i>" +
                    "\n                    </div>" +
                    "\n                    <div class=\"calvanex-validation-error-new-form\">");
                output.Write(Html.ValidationMessageFor(m => m.Password));
                output.Write("</div>\n                </div>\n                ");
                // The LDAP load button exists only when the model's exclusion flag is false and
                // LDAP operations are allowed. When the button is omitted, onOpen's jQuery calls
                // on '#load-from-ldap-button' act on an empty set and do nothing. When it is
                // present, onOpen keeps it disabled while hasLdapScheme returns false for the
                // login text, and adds the hidden class for existing employees.
                if (!Model.ExcludeForOlimpoks && Model.AllowLdapOperations)
                {
                    output.Write(
                        "<div class=\"load-from-ldap\">" +
                        "\n                        <button type=\"button\" id=\"load-from-ldap-button\" class=\"calvanex-dialog-button\" role=\"button\">" +
                        "\n                            <span class=\"calvanex-dialog-button-text\">");
                    output.Write(EmployeeResources.LoadDataFromLdapButton);
                    output.Write("</span>\n                        </button>\n                    </div>\n                ");
                }
                // The Snils block uses the same lock pattern, and its requirement can be switched
                // on and off at run time like Birthday's.
                output.Write(
                    "</div>" +
                    "\n            <div class=\"block-flex block-edit calvanex-input-employee\">" +
                    "\n                <div data-bind=\"css: !IsReadOnlySnils() && !DateOfConfirmPersonalData() == true ? 'employee-absent-reason' : 'employee-absent-reason-disabled'\" class=\"employee-snils\">" +
                    "\n                    <div class=\"title\">");
                // The explicit label text overrides the model's display name for Snils.
                output.Write(Html.LabelFor(m => m.Employee.Snils, EmployeeResources.Snils));
                output.Write(
                    "\n                        <div data-bind=\"css: IsSnilsRequirementEnabled() == true ? 'employee-snils-requirement-enabled' : 'employee-snils-requirement-disabled'\">" +
                    "\n                            <a class=\"employee-tooltip\" href=\"#\" title=\"");
                output.Write(EmployeeResources.RequiredFieldSNILS);
                // Written by hand to carry the isrequiredsnilsswitchablevalidator attribute. That
                // rule passes when the requirement is off or the trimmed value is non-empty, so a
                // value of only spaces fails while Snils is required.
                output.Write(
                    "\" tabindex=\"-1\"><span class=\"employee-marker-required-field\">*</span></a>" +
                    "\n                        </div>\n                    </div>" +
                    "\n                    <input id=\"Employee_Snils\"\r" +
                    "\n                           type=\"text\"\r" +
                    "\n                           name=\"Employee.Snils\" \r" +
                    "\n                           data-bind=\"value: Snils, enable: !IsReadOnlySnils() && !DateOfConfirmPersonalData()\" \r" +
                    "\n                           data-val=\"true\" \r" +
                    "\n                           data-val-isrequiredsnilsswitchablevalidator='");
                // Failure message for the Snils rule, built from the generic required-field
                // message and the Snils caption.
                output.Write(string.Format(EmployeeResources.FieldIsRequired, EmployeeResources.Snils));
                output.Write("'>\n                    <div class=\"calvanex-validation-error-new-form\">");
                output.Write(Html.ValidationMessageFor(m => m.Employee.Snils));
                // Absence is driven by IsAbsent, not by the personal-data lock. In a Knockout
                // click binding, this is the current binding data, here the form's model.
                // setAbsent flips its IsAbsent and clears AbsenceDate when absence is switched
                // off, and the date input is enabled only while IsAbsent() is true.
                output.Write(
                    "</div>\n                </div>\n            </div>" +
                    "\n            <div class=\"block-flex block-edit calvanex-input-employee\">" +
                    "\n                <div class=\"employee-checkbox-container\" data-bind=\"css: IsAbsent() == true ? 'employee-absent-reason calvanex-input-icon-datepicker' : 'employee-absent-reason-disabled calvanex-input-icon-datepicker-disabled'\">" +
                    "\n                    <div class=\"employee-checkbox\" tabindex=\"0\" data-bind=\"css: IsAbsent() == true ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue', \r" +
                    "\n                        click: function () {  setAbsent(this) }\"></div>" +
                    "\n                    <div class=\"text\">");
                output.Write(EmployeeResources.IsAbsent);
                // AbsenceDate carries data-val but no rule attribute. Its format comes from the
                // IMask date mask attached at DOM ready, and onSubmit empties it when the mask
                // leaves no raw input.
                output.Write(
                    "</div>" +
                    "\n                    <input id=\"Employee_AbsenceDate\"\r" +
                    "\n                       type=\"text\"\r" +
                    "\n                       name=\"Employee.AbsenceDate\" \r" +
                    "\n                       data-bind=\"value: AbsenceDate, enable: IsAbsent() == true\" \r" +
                    "\n                       data-val=\"true\">" +
                    "\n                </div>" +
                    "\n                <div data-bind=\"css: IsAbsent() == true ? 'employee-absent-reason' : 'employee-absent-reason-disabled'\">" +
                    "\n                    <div class=\"title\">");
                output.Write(Html.LabelFor(m => m.Employee.AbsentReason));
                output.Write("</div>\n                    ");
                // The absence reason is enabled only while IsAbsent() is true. Unlike the date,
                // setAbsent does not clear it when absence is switched off.
                output.Write(Html.TextBoxFor(m => m.Employee.AbsentReason, new { data_bind = "value: AbsentReason, attr: { readonly: !IsAbsent }, enable: IsAbsent()" }));
                // The notifications checkbox is a div that flips IsNotificationsDisabled on click.
                // tabindex 0 makes it focusable, and onOpen adds Space-key handling to every
                // employee-checkbox div so it can be toggled from the keyboard.
                output.Write(
                    "\n                </div>\n            </div>" +
                    "\n            <div class=\"block-flex block-edit calvanex-input-employee\">" +
                    "\n                <div class=\"employee-checkbox-container\">" +
                    "\n                    <div class=\"employee-checkbox\" tabindex=\"0\" data-bind=\"css: IsNotificationsDisabled() == true ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue', \r" +
                    "\n                        click: function () {  IsNotificationsDisabled(!IsNotificationsDisabled()) }\"></div>" +
                    "\n                    <div class=\"text\">");
                output.Write(EmployeeResources.IsNotificationsDisabled);
                output.Write(
                    "</div>\n                </div>" +
                    "\n                <div data-bind=\"css: !IsReadOnlyEMail() && !DateOfConfirmPersonalData() == true ? 'employee-absent-reason' : 'employee-absent-reason-disabled'\" class=\"employee-email\">" +
                    "\n                    <div class=\"title\">");
                output.Write(Html.LabelFor(m => m.Employee.Email));
                output.Write("</div>\n                    ");
                // Email uses the lock pattern in its enable binding only; there is no readonly
                // attr binding here.
                output.Write(Html.TextBoxFor(m => m.Employee.Email, new { data_bind = "value: Email, enable: !IsReadOnlyEMail() && !DateOfConfirmPersonalData()" }));
                output.Write("\n                    <div class=\"calvanex-validation-error-new-form\">");
                output.Write(Html.ValidationMessageFor(m => m.Employee.Email));
                // The Verified checkbox works on the global viewModel, not on the form's model.
                // onOpen updates viewModel from the form model with ko.mapping.fromJS, clicks flip
                // viewModel.IsVerified, and onSubmit posts viewModel.IsVerified(). The two
                // containerless ko blocks exclude each other: the clickable checkbox shows when
                // IsReadOnlyValidated() is false, and a grey indicator of the same value shows
                // otherwise.
                output.Write(
                    "</div>\n                </div>\n            </div>" +
                    "\n            <div class=\"block-flex block-edit calvanex-input-employee is-verified\">" +
                    "\n                <div class=\"employee-checkbox-container\">" +
                    "\n                    <!-- ko if: !IsReadOnlyValidated() -->\n" +
                    "\n                    <div class=\"employee-checkbox\" tabindex=\"0\" data-bind=\"css: viewModel.IsVerified() == true ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue', \r" +
                    "\n                        click: function () { viewModel.IsVerified(!viewModel.IsVerified()) }\"></div>" +
                    "\n                    <div class=\"text\">");
                output.Write(EmployeeResources.Verified);
                output.Write(
                    "</div>" +
                    "\n                    <!-- /ko  -->" +
                    "\n                    <!-- ko ifnot: !IsReadOnlyValidated() -->" +
                    "\n                    <i data-bind=\"css: viewModel.IsVerified() == true ? 'checkbox-enabled-grey' : 'checkbox-disabled-grey'\"></i>" +
                    "\n                    <div class=\"employee-disable-checkbox-label text\" style=\"color:#91939980\">");
                output.Write(EmployeeResources.Verified);
                // Company-tab fields use the lock pattern for enabling. Whether the main company
                // is required is decided at run time, so ClientFormValidate checks CompanyName
                // itself when IsCompanyRequirementEnabled() is true.
                output.Write(
                    "</div>" +
                    "\n                    <!-- /ko  -->" +
                    "\n                </div>\n            </div>\n        </div>\n" +
                    "\n         <!-- Организация -->\n" +
                    "\n        <div id=\"anchor-employee-company\" class=\"anchor-mark\">" +
                    "\n            <div class=\"v-tab-next-caption\">");
                output.Write(EmployeeResources.Company);
                output.Write(
                    "</div>" +
                    "\n            <div class=\"block-flex block-edit\">" +
                    "\n                <div data-bind=\"css: !IsReadOnlyCompany() && !DateOfConfirmPersonalData() == true ? 'employee-absent-reason' : 'employee-absent-reason-disabled'\" class=\"employee-company\">" +
                    "\n                    <div class=\"title\">");
                // The label overrides the CompanyName display name with the main-job caption.
                output.Write(Html.LabelFor(m => m.CompanyName, EmployeeResources.CompanyMainJob));
                output.Write(
                    "\n                        <div data-bind=\"css: IsCompanyRequirementEnabled() == true ? 'employee-company-main-job-requirement-enabled' : 'employee-company-main-job-requirement-disabled'\">" +
                    "\n                            <a class=\"employee-tooltip\" href=\"#\" title=\"");
                output.Write(EmployeeResources.RequiredField);
                output.Write(
                    "\" tabindex=\"-1\"><span class=\"employee-marker-required-field\">*</span></a>" +
                    "\n                        </div>\n                    </div>\n                    ");
                // The raw input is zero-height and borderless, and the script reaches a combobox
                // text box through this element's uiCombobox data. Id company-name is used by the
                // required check, by the combobox error map in onSubmit, and by the company
                // selector, which removes the main company from the list of additional companies.
                output.Write(Html.TextBoxFor(m => m.CompanyName, new { id = "company-name", placeholder = MessageResources.SelectFromList, style = "border: 0; height: 0", data_bind = "value: CompanyName, enable: !IsReadOnlyCompany() && !DateOfConfirmPersonalData()" }));
                // The span with id company-name-validation-error wraps the MVC message span.
                // ClientFormValidate and the server-error handler write into that inner span
                // through the selector '#company-name-validation-error>span'.
                output.Write(
                    "\n                    <div class=\"calvanex-validation-error-new-form\">" +
                    "\n                        <span class=\"field-validation-error\" id=\"company-name-validation-error\">");
                output.Write(Html.ValidationMessageFor(m => m.CompanyName));
                output.Write(
                    "</span>\n                    </div>\n                </div>\n            </div>" +
                    "\n            <div class=\"block-flex block-edit\">" +
                    "\n                <div data-bind=\"css: !IsReadOnlyPlacement() && !DateOfConfirmPersonalData() == true ? 'employee-absent-reason' : 'employee-absent-reason-disabled'\" class=\"employee-placement\">" +
                    "\n                    <div class=\"title\">");
                output.Write(Html.LabelFor(m => m.PlacementName));
                output.Write("</div>\n                    ");
                // Placement follows the company combobox layout. Its error span is in onSubmit's
                // comboboxes map, so a server error keyed PlacementName is written here and
                // selects the company tab.
                output.Write(Html.TextBoxFor(m => m.PlacementName, new { id = "placement-name", placeholder = MessageResources.SelectFromList, style = "border: 0; height: 0", data_bind = "value: PlacementName, enable: !IsReadOnlyPlacement() && !DateOfConfirmPersonalData()" }));
                output.Write(
                    "\n                    <div class=\"calvanex-validation-error-new-form\">" +
                    "\n                        <span class=\"field-validation-error\" id=\"placement-name-validation-error\">");
                output.Write(Html.ValidationMessageFor(m => m.PlacementName));
                // Number belongs to the company tab for error routing: a server error keyed Number
                // switches to tab 1, not tab 0.
                output.Write(
                    "</span>\n                    </div>\n                </div>\n            </div>\n        \n" +
                    "            <div class=\"block-flex block-edit calvanex-input-employee\">" +
                    "\n                <div id=\"employee-number-block\" data-bind=\"css: !IsReadOnlyNumber() && !DateOfConfirmPersonalData() == true ? 'employee-absent-reason' : 'employee-absent-reason-disabled'\" class=\"employee-number\">" +
                    "\n                    <div class=\"title\">");
                output.Write(Html.LabelFor(m => m.Employee.Number));
                output.Write("</div>\n                    ");
                output.Write(Html.TextBoxFor(m => m.Employee.Number, new { data_bind = "value: Number, enable: !IsReadOnlyNumber() && !DateOfConfirmPersonalData()" }));
                output.Write("\n                    <div class=\"calvanex-validation-error-new-form\">");
                output.Write(Html.ValidationMessageFor(m => m.Employee.Number));
                // Companies are shown as tags in companies-view, not in an input. The add icon
                // opens the company selector in place of the main dialog content. tabindex 0 makes
                // the icon focusable, and the inplace-window class gets Space and Enter handlers
                // in onOpen.
                output.Write(
                    "</div>\n                </div>\n            </div>\n" +
                    "\n            <div class=\"block-flex block-tags\">" +
                    "\n                <div class=\"employee-companies\">" +
                    "\n                    <div class=\"tags-adding-icon\">" +
                    "\n                        <i class=\"add-icon inplace-window\" tabindex=\"0\" onclick=\"openCompanySelectWindow(this)\"></i>" +
                    "\n                        <div class=\"title\">");
                output.Write(Html.LabelFor(m => m.CompaniesList));
                output.Write(
                    "</div>\n                    </div>" +
                    "\n                    <div class=\"tags-list\" tabindex=\"-1\">" +
                    "\n                        <div id=\"companies-view\" class=\"employee-companies-selected\"></div>" +
                    "\n                        <div class=\"calvanex-validation-error-new-form\">");
                output.Write(Html.ValidationMessageFor(m => m.CompaniesList));
                output.Write(
                    "</div>\n                    </div>\n                </div>\n            </div>\n        \n" +
                    "            <div class=\"block-flex block-tags\">" +
                    "\n                <div class=\"employee-group\">" +
                    "\n                    <div class=\"tags-adding-icon\">" +
                    "\n                        <i class=\"add-icon inplace-window\" tabindex=\"0\" onclick=\"openGroupSelectWindow(this)\"></i>" +
                    "\n                        <div class=\"title\">");
                // The group has a plain title, not a label, because its only input is the hidden
                // GroupId below.
                output.Write(DomainEmployeeResources.Group);
                output.Write(
                    "</div>\n                    </div>" +
                    "\n                    <div class=\"tags-list\" tabindex=\"-1\">" +
                    "\n                        ");
                // GroupId is held in a hidden input bound to the form model. The visible selection
                // is the tag in group-view, whose itemId data openGroupSelectWindow and
                // openAppointmentSelectWindow read.
                output.Write(Html.HiddenFor(m => m.GroupId, new { id = "select-group", data_bind = "value: GroupId" }));
                output.Write(
                    "\n                        <div id=\"group-view\" class=\"employee-group-selected\"></div>" +
                    "\n                        <div class=\"calvanex-validation-error-new-form\"><span class=\"field-validation-error\">");
                output.Write(Html.ValidationMessageFor(m => m.GroupId));
                // The appointment add icon switches to a disabled class once personal data is
                // confirmed. openAppointmentSelectWindow also returns early in that case, so
                // clicking the icon opens nothing.
                output.Write(
                    "</span></div>\n                    </div>\n                </div>\n            </div>\n" +
                    "\n            <div class=\"block-flex block-tags\">" +
                    "\n                <div class=\"employee-appointment\">" +
                    "\n                    <div class=\"tags-adding-icon\">" +
                    "\n                        <i data-bind=\"css: !DateOfConfirmPersonalData() == true ? 'add-icon inplace-window' : 'add-icon-disabled'\" tabindex=\"0\" onclick=\"openAppointmentSelectWindow(this)\"></i>" +
                    "\n                        <div class=\"title\">");
                // Appointments have no input of their own; the tags in appointments-view show the
                // selection, and AppointmentIds and AppointmentNames carry it in the posted data.
                output.Write(Html.LabelFor(m => m.AppointmentIds));
                output.Write(
                    "\n                            <div data-bind=\"css: IsAppointmentRequirementEnabled() == true ? 'employee-company-appointment-requirement-enabled' : 'employee-company-appointment-requirement-disabled'\">" +
                    "\n                                <a class=\"employee-tooltip\" href=\"#\" title=\"");
                output.Write(EmployeeResources.RequiredField);
                output.Write(
                    "\" tabindex=\"-1\"><span class=\"employee-marker-required-field\">*</span></a>" +
                    "\n                            </div>\n                        </div>\n                    </div>" +
                    "\n                    <div class=\"tags-list\" tabindex=\"-1\">" +
                    "\n                        <div id=\"appointments-view\" class=\"employee-appointments-selected\"></div>" +
                    "\n                        <div class=\"calvanex-validation-error-new-form\">");
                // ClientFormValidate anchors its appointment-required error to the element whose
                // data-valmsg-for is AppointmentIds, which this helper renders.
                output.Write(Html.ValidationMessageFor(m => m.AppointmentIds));
                output.Write(
                    "</div>\n                    </div>\n                </div>\n            </div>\n        </div>\n" +
                    "\n        <!-- Обучение -->\n" +
                    "\n        <div id=\"anchor-employee-education\" class=\"anchor-mark\">" +
                    "\n            <div class=\"v-tab-next-caption\">");
                output.Write(EmployeeResources.Education);
                output.Write("</div>\n            ");
                // The knowledge-control reason controls appear only when the model enables them on
                // this page. The dropdown and the auto checkbox work as a pair through
                // setAutoKnowledgeControlReason.
                if (Model.KnowledgeControlReasonInEmployeePage)
                {
                    output.Write(
                        "<div class=\"block-flex block-edit\">" +
                        "\n                <div id=\"knowledge-control-reason-combobox\" data-bind=\"css: !IsReadOnlyKnowledgeControlReason() == true ? 'employee-absent-reason' : 'employee-absent-reason-disabled'\" class=\"employee-knowledge-control-reason\">" +
                        "\n                    <div class=\"title\">");
                    output.Write(Html.LabelFor(m => m.Employee.KnowledgeControlReason));
                    output.Write("</div>\n                    ");
                    // Uses the project's DropDownListFor extension with a dictionary of
                    // attributes. Id control-reason is the element that
                    // setAutoKnowledgeControlReason enables and disables as a combobox.
                    output.Write(global::Calvanex.Core.Mvc.HtmlExtensions.DropDownListFor(Html, m => m.Employee.KnowledgeControlReason, new Dictionary<string, object>
                    {
                        { "id", "control-reason" },
                        { "data-bind", "value: KnowledgeControlReason, enable: !IsReadOnlyKnowledgeControlReason()" }
                    }));
                    // When IsReadOnlyKnowledgeControlReason() is true, only a grey indicator shows
                    // AutoKnowledgeControlReason. Otherwise the clickable checkbox calls
                    // setAutoKnowledgeControlReason, which flips the global flag and disables the
                    // combobox whenever auto is on or the field is read-only.
                    output.Write(
                        "\n                </div>" +
                        "\n                <div class=\"employee-auto-knowledge-control-reason employee-checkbox-container-combobox\">" +
                        "\n                    <!-- ko if: IsReadOnlyKnowledgeControlReason() -->" +
                        "\n                    <i data-bind=\"css: viewModel.AutoKnowledgeControlReason() == true ? 'checkbox-enabled-grey' : 'checkbox-disabled-grey'\"></i>" +
                        "\n                    <!-- /ko  -->" +
                        "\n                    <!-- ko ifnot: IsReadOnlyKnowledgeControlReason() -->" +
                        "\n                    <div class=\"employee-checkbox\" tabindex=\"0\" data-bind=\"css: viewModel.AutoKnowledgeControlReason() == true ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue', \r" +
                        "\n                        click: function () {  setAutoKnowledgeControlReason() }\"></div>" +
                        "\n                    <!-- /ko  -->" +
                        "\n                    <div class=\"text\">");
                    output.Write(EmployeeResources.AutoKnowledgeControlReason);
                    output.Write("</div>\n                </div>\n            </div>\n            ");
                }
                // The study flows block appears only when the model enables it. Its requirement is
                // checked in ClientFormValidate against StudyFlowsList(), and a StudyFlows error
                // from the server switches to tab 2.
                if (Model.StudyFlowsInEmployeePage)
                {
                    output.Write(
                        "<div class=\"block-flex block-tags\">" +
                        "\n                    <div class=\"employee-studyflows\">" +
                        "\n                        <div class=\"tags-adding-icon\">" +
                        "\n                            <i class=\"add-icon inplace-window\" tabindex=\"0\" onclick=\"openStudyFlowSelectWindow(this)\"></i> " +
                        "\n                            <div class=\"title\">");
                    output.Write(EmployeeResources.StudyFlows);
                    output.Write(
                        "\n                                <div data-bind=\"css: IsStudyFlowRequiredEnabled() == true ? 'employee-studyflows-required-enabled' : 'employee-studyflows-required-disabled'\">" +
                        "\n                                    <a class=\"employee-tooltip\" href=\"#\" title=\"");
                    output.Write(EmployeeResources.RequiredField);
                    output.Write(
                        "\" tabindex=\"-1\"><span class=\"employee-marker-required-field\">*</span></a>" +
                        "\n                                </div>\n                            </div>\n                        </div>" +
                        "\n                        <div class=\"tags-list\" tabindex=\"-1\">" +
                        "\n                            <div id=\"studyflows-view\" class=\"employee-studyflow-selected\"></div>" +
                        "\n                            <div class=\"calvanex-validation-error-new-form\">");
                    // ClientFormValidate anchors the study-flows error to the element whose
                    // data-valmsg-for is StudyFlowsList. That element exists only when this block
                    // is rendered.
                    output.Write(Html.ValidationMessageFor(m => m.StudyFlowsList));
                    output.Write("</div>\n                        </div>\n                    </div>\n                </div>\n            ");
                }
                // Profiles are always shown. openProfilesSelectWindow fills profiles-view with
                // tags, and for an existing employee onOpen builds the initial tags by splitting
                // ProfilesList() on '#'.
                output.Write(
                    "<div class=\"block-flex block-tags\">" +
                    "\n                <div class=\"employee-profiles\">" +
                    "\n                    <div class=\"employee-profiles-with-checkbox\">" +
                    "\n                        <div class=\"tags-adding-icon\">" +
                    "\n                            <i class=\"add-icon inplace-window\" tabindex=\"0\" onclick=\"openProfilesSelectWindow(this)\"></i> " +
                    "\n                            <div class=\"title\">");
                output.Write(EmployeeResources.Profiles);
                output.Write("</div>\n                        </div>\n                        ");
                // The do-not-inherit checkbox exists only for the role flagged on the model and
                // toggles the global viewModel.DoNotInheritIndirectProfiles. onSubmit posts that
                // flag either way, using whatever value onOpen copied in when the checkbox is
                // absent.
                if (Model.IsInheritIndirectProfilesRole)
                {
                    output.Write(
                        "<div class=\"employee-do-not-inherit-indirect-profiles employee-checkbox-container-group\">" +
                        "\n                            <div class=\"employee-checkbox\" tabindex=\"0\" data-bind=\"css: viewModel.DoNotInheritIndirectProfiles() == true ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue', \r" +
                        "\n                                click: function () {  viewModel.DoNotInheritIndirectProfiles(!viewModel.DoNotInheritIndirectProfiles()) }\"></div>" +
                        "\n                            <div class=\"text\">");
                    output.Write(EmployeeResources.DoNotInheritIndirectProfiles);
                    output.Write("</div>\n                        </div>\n                        ");
                }
                output.Write(
                    "</div>" +
                    "\n                    <div class=\"tags-list\" tabindex=\"-1\">" +
                    "\n                        <div id=\"profiles-view\" class=\"employee-profiles-selected\"></div>" +
                    "\n                    </div>\n                </div>\n            </div>\n            ");
                // The transfer buttons appear only when the model enables them. Each calls
                // transferProfiles with a different sourceTransferProfile member: All, Group,
                // StudyFlow, Appointment or Company.
                if (Model.TransferProfilesInEmployeeEdit)
                {
                    output.Write(
                        "<div class=\"block-transferprofile-button-flex block-edit\">" +
                        "\n                <button type=\"button\" class=\"calvanex-button-alternative\" role=\"button\" style=\"width: 162px\" onclick=\"transferProfiles(sourceTransferProfile.All)\">" +
                        "\n                    <span class=\"calvanex-button-text\">");
                    output.Write(EmployeeResources.TransferProfiles);
                    output.Write(
                        "</span>\n                </button>" +
                        "\n                <button type=\"button\" class=\"calvanex-button-alternative\" role=\"button\" style=\"width: 216px\" onclick=\"transferProfiles(sourceTransferProfile.Group)\">" +
                        "\n                    <span class=\"calvanex-button-text\">");
                    output.Write(EmployeeResources.TransferGroupProfiles);
                    output.Write(
                        "</span>\n                </button>" +
                        "\n                <button type=\"button\" class=\"calvanex-button-alternative\" role=\"button\" style=\"width: 214px\" onclick=\"transferProfiles(sourceTransferProfile.StudyFlow)\">" +
                        "\n                    <span class=\"calvanex-button-text\">");
                    output.Write(EmployeeResources.TransferStudyFlowProfiles);
                    output.Write(
                        "</span>\n                </button>" +
                        "\n                <button type=\"button\" class=\"calvanex-button-alternative\" role=\"button\" style=\"width: 243px\" onclick=\"transferProfiles(sourceTransferProfile.Appointment)\">" +
                        "\n                    <span class=\"calvanex-button-text\">");
                    output.Write(EmployeeResources.TransferAppointmentProfiles);
                    output.Write(
                        "</span>\n                </button>" +
                        "\n                <button type=\"button\" class=\"calvanex-button-alternative\" role=\"button\" style=\"width: 254px\" onclick=\"transferProfiles(sourceTransferProfile.Company)\">" +
                        "\n                    <span class=\"calvanex-button-text\">");
                    output.Write(EmployeeResources.TransferCompanyProfiles);
                    output.Write("</span>\n                </button>\n            </div>\n            ");
                }
                output.Write(
                    "</div>\n" +
                    "\n        <!-- Дополнительные сведения -->\n" +
                    "\n        <div id=\"anchor-employee-additional-information\" class=\"anchor-mark\">" +
                    "\n            ");
                // The anchor div is written even for an empty map, so the additional-information
                // tab still has a target. Properties are laid out two per row: a row opens at each
                // even index and closes at each odd index or at the last entry. For 3 entries,
                // index 0 opens a row, 1 closes it, and 2 opens one and, being last, closes it
                // too.
                if (Model.EmployeeAdditionalPropertiesMap.Count > 0)
                {
                    output.Write("<div class=\"v-tab-next-caption\">");
                    output.Write(EmployeeResources.AdditionalInformation);
                    output.Write("</div>\n                ");
                    int index = 0;
                    foreach (KeyValuePair<string, string> property in Model.EmployeeAdditionalPropertiesMap)
                    {
                        if (index % 2 == 0)
                            output.Write("<div class=\"block-flex block-edit calvanex-input-employee\"\">\n                    ");
                        // Only indices 0 to 4 get a field. onSubmit posts exactly
                        // AdditionalProperty_0 through AdditionalProperty_4, and
                        // RenderAdditionalProperty builds its per-field observable names from the
                        // same index.
                        if (index < 5)
                            RenderAdditionalProperty(output, property, index);
                        if (index % 2 == 1 || index == Model.EmployeeAdditionalPropertiesMap.Count - 1)
                            output.Write("</div>\n                    ");
                        index++;
                    }
                }
                else
                {
                    // With no additional properties, an empty div fills the anchor section.
                    output.Write("<div></div>\n            ");
                }
                output.Write(
                    "</div>\n" +
                    "\n        <!-- Настройки -->\n" +
                    "\n        <div id=\"anchor-employee-settings\" class=\"anchor-mark\">" +
                    "\n            <div class=\"v-tab-next-caption\">");
                output.Write(EmployeeResources.Settings);
                output.Write(
                    "</div>" +
                    "\n            <div class=\"block-flex block-edit\">" +
                    "\n                <div id=\"ui-locale-combobox\" data-bind=\"css: !IsReadOnlyUILocale() == true ? 'employee-absent-reason' : 'employee-absent-reason-disabled'\" class=\"employee-ui-locale\">" +
                    "\n                    <div class=\"title\">");
                output.Write(Html.LabelFor(m => m.Employee.UILocale));
                output.Write("</div>\n                    ");
                // Locale options come from Model.UILocale. onOpen passes IsReadOnlyUILocale() to
                // disableUILocaleDropDown, which acts on this dropdown.
                output.Write(Html.DropDownListFor(m => m.Employee.UILocale, Model.UILocale, new { id = "ui-locale", data_bind = "value: UILocale, enable: !IsReadOnlyUILocale()" }));
                // initVerticalTabs gives container-filler the container height minus the last
                // section's height, clamped at 0, so the last section can still scroll to the top.
                // For example, a 600px container and a 200px settings section give a 400px filler.
                // The history block shows only for existing employees, and hovering the clock icon
                // toggles it.
                output.Write(
                    "\n                </div>\n            </div>\n        </div>" +
                    "\n        <div id=\"container-filler\"></div>" +
                    "\n    </div>\n" +
                    "\n    <div data-bind=\"visible: !IsNew()\">" +
                    "\n        <i class='clock-with-arrow' \r" +
                    "\n            data-bind=\"event: { \r" +
                    "\n                mouseover: function(data,event){ toggleHistoryBlock(event); } ,\r" +
                    "\n                mouseout: function(data,event){ toggleHistoryBlock(event); }\r" +
                    "\n            }\">" +
                    "\n        </i>" +
                    "\n        <div class=\"change-history-block\" style=\"display: none\">" +
                    "\n            <table>" +
                    "\n                <tr>" +
                    "\n                    <th><span>");
                output.Write(EmployeeResources.CreationDate);
                output.Write(
                    "</span></th>" +
                    "\n                    <td><span data-bind=\"text: DateCreated\"></span></td>" +
                    "\n                </tr>" +
                    "\n                <tr data-bind=\"visible: DateOfProcessingConsentedPersonalData()\">" +
                    "\n                    <th><span>");
                // The consent row is visible only while DateOfProcessingConsentedPersonalData() is
                // non-empty.
                output.Write(EmployeeResources.ConsentDataProcessingHasConsent);
                output.Write(
                    "</span></th>" +
                    "\n                    <td><span data-bind=\"text: DateOfProcessingConsentedPersonalData\"></span></td>" +
                    "\n                </tr>\n            </table>\n        </div>\n    </div>\n\n</div>\n");
            }
            // Called after the using block, so the script follows the closing form tag and every
            // element it selects by id already exists when it runs.
            RenderScript(output);
        }

        /// <summary>
        /// Builds one additional-property field from a map entry. The key becomes the label text.
        /// The value is used as the label's for and the input's id, as the Knockout value binding
        /// path and, prefixed with Employee., as the input name. The index selects the
        /// IsReadOnlyAdditionalProperty_N and IsEmptyAdditionalProperty_N observables. For example,
        /// index 1 with value AdditionalProperty_1 yields name Employee.AdditionalProperty_1 and
        /// enable bound to !DateOfConfirmPersonalData() &amp;&amp;
        /// !IsReadOnlyAdditionalProperty_1(). The value must name an observable on the bound model,
        /// or the bindings cannot be evaluated.
        /// </summary>
        private static void RenderAdditionalProperty(HtmlTextWriter output, KeyValuePair<string, string> property, int index)
        {
            // The outer class follows the lock pattern, with the read-only flag picked by index.
            output.Write("<div data-bind=\"css: !DateOfConfirmPersonalData() == true && !IsReadOnlyAdditionalProperty_" + index + "() ? 'employee-absent-reason' : 'employee-absent-reason-disabled'\">\n\t\t                    <div class=\"title\"><label for=\"");
            // The label's for uses the same value as the input id, so the highlight defaults find
            // this label by id.
            output.Write(property.Value);
            output.Write("\">");
            output.Write(property.Key);
            output.Write(
                "</label></div>" +
                "\n                            <div class=\"tooltipTrigger\">" +
                "\n                                <input \r" +
                "\n                                    data-bind=\"value: ");
            output.Write(property.Value);
            output.Write(
                ", enable:!DateOfConfirmPersonalData() && !IsReadOnlyAdditionalProperty_" + index + "()\"\r" +
                "\n                                    data-val=\"true\"\r" +
                "\n                                    id=\"");
            output.Write(property.Value);
            output.Write("\"\r\n                                    name=\"Employee.");
            output.Write(property.Value);
            // The input starts empty, and the value binding fills it. The mouse handlers show the
            // tooltip span only while the input has text.
            output.Write(
                "\"\r" +
                "\n                                    type=\"text\"\r" +
                "\n                                    value=\"\"\r" +
                "\n                                    onmouseleave=\"hideTooltip(this)\"\r" +
                "\n                                    onmouseenter=\"showTooltip(this)\">" +
                "\n                                <span class=\"tooltipBox\" data-bind=\"text: ");
            // The tooltip span must stay directly after the input, because showTooltip and
            // hideTooltip reach it with next(). It repeats the value as text so long content can
            // be read, and it is hidden while IsEmptyAdditionalProperty_N() is true.
            output.Write(property.Value);
            output.Write(", hidden: IsEmptyAdditionalProperty_" + index + "()\"></span>\n                            </div>\n\t                    </div>\n                        ");
        }

        /// <summary>
        /// Writes one inline script whose functions are globals, because markup onclick attributes
        /// and the dialog host call them by name. Server values are spliced in while it is written:
        /// action URLs from Url.Action, localized messages, and one line included only when the
        /// model asks for it.
        /// </summary>
        private void RenderScript(HtmlTextWriter output)
        {
            // viewModel is a global separate from the form's Knockout model, and bindings written
            // as viewModel.X resolve to it. It starts with three false flags, is updated by
            // ko.mapping.fromJS in onOpen, and is what onSubmit posts for IsVerified,
            // DoNotInheritIndirectProfiles and AutoKnowledgeControlReason.
            // addScrollToSelectedProfilesContainer picks the third sibling of #profiles by
            // position and caps its height at 275px with vertical scrolling.
            output.Write(
                "<script type=\"text/javascript\">\n" +
                "    var viewModel = {\n" +
                "        IsVerified: ko.observable(false),\n" +
                "        DoNotInheritIndirectProfiles: ko.observable(false),\n" +
                "        AutoKnowledgeControlReason: ko.observable(false)\n" +
                "    }\n" +
                "\n" +
                "    var editDialogSelector = \"#edit-dialog\";\n" +
                "    var classForInputBorderValidationError = 'input-border-validation-error';\n" +
                "    var classForLabelValidationError = 'input-label-validation-error';\n" +
                "\n" +
                "    function addScrollToSelectedProfilesContainer() {\n" +
                "        $($('#profiles').siblings()[2]).css('overflow-y', 'auto');\n" +
                "        $($('#profiles').siblings()[2]).css('max-height', '275px');\n" +
                "    }\n" +
                "\n" +
                "    function regeneratePassword() {\n" +
                "        var passwordModel = ko.dataFor($('#employee-edit-form')[0]);\n" +
                "        if (passwordModel.IsReadOnlyPassword() || passwordModel.DateOfConfirmPersonalData())\n" +
                "            return;\n" +
                "        $.post('");
            // The regenerate request posts no data. The response's password property is written
            // both into the login-password input and into the Password observable.
            output.Write(Url.Action("RegeneratePassword", "Employee"));
            // prepareLabelForInputs strips the label error class from every label before a new
            // validation pass. ClientFormValidate first runs jQuery Validate over the attribute
            // rules, including the two switchable ones. It then checks three requirements that are
            // switched at run time and have no attributes: main company, appointments and study
            // flows. Each failed check marks its element through the shared InputValidationError
            // helper and clears its own result flag.
            output.Write(
                "', function (json) {\n" +
                "            $('#login-password').val(json.password);\n" +
                "            var emplyeeForm = $('#employee-edit-form');\n" +
                "            var employee = ko.dataFor(emplyeeForm[0]);\n" +
                "            employee.Password(json.password);\n" +
                "        });       \n" +
                "    }\n" +
                "    \n" +
                "    function resizeAddDialogInputs() {\n" +
                "        var newInputWidth = '100%';\n" +
                "        $('#Employee_Surname').css('width', newInputWidth);\n" +
                "        $('#Employee_Name').css('width', newInputWidth);\n" +
                "        $('#Employee_GivenName').css('width', newInputWidth);\n" +
                "        $('#login-name').css('width', newInputWidth);\n" +
                "        $('#login-password').css('width', newInputWidth);\n" +
                "        $('#Employee_Number').css('width', newInputWidth);\n" +
                "        $('#Employee_Email').css('width', newInputWidth);\n" +
                "        $('#Employee_Snils').css('width', newInputWidth);\n" +
                "        $('#Employee_Birthday').css('width', newInputWidth);\n" +
                "        $('#Employee_AbsentReason').css('width', newInputWidth);\n" +
                "    }\n" +
                "\n" +
                "    function prepareLabelForInputs() {\n" +
                "        $('.input-label-validation-error').removeClass(classForLabelValidationError);\n" +
                "    }\n" +
                "\n" +
                "    function setAutoKnowledgeControlReason() {\n" +
                "        var data = ko.dataFor($(\"#employee-edit-form\")[0]);\n" +
                "        viewModel.AutoKnowledgeControlReason(!viewModel.AutoKnowledgeControlReason());\n" +
                "        $('#control-reason').combobox('option', 'disabled', viewModel.AutoKnowledgeControlReason() || data.IsReadOnlyKnowledgeControlReason());\n" +
                "    }\n" +
                "\n" +
                "    function ClientFormValidate(form) {\n" +
                "\n" +
                "        var isFormValid = form.valid();\n" +
                "        var vm = ko.dataFor(form[0]);\n" +
                "\n" +
                "        var resultCompanyRequired = true;\n" +
                "        var resultAppointmentRequired = true;\n" +
                "        var resultStudyFlowsRequired = true;\n" +
                "        var isCompanyRequired = vm.IsCompanyRequirementEnabled();\n" +
                "        var isAppointmentRequired = vm.IsAppointmentRequirementEnabled();\n" +
                "        var isStudyFlowsRequired = vm.IsStudyFlowRequiredEnabled();\n" +
                "\n" +
                "        if (isCompanyRequired && vm.CompanyName() == '') {\n" +
                "            $(\"#company-name-validation-error>span\").text('");
            // Message written into the company error span when the main company is required but
            // CompanyName() is an empty string.
            output.Write(string.Format(EmployeeResources.FieldIsRequired, EmployeeResources.CompanyMainJob));
            // Appointments count as missing only when both AppointmentIds() and AppointmentNames()
            // are empty strings, so either one being set satisfies the requirement.
            output.Write(
                "');\n" +
                "            $.Calvanex.InputValidationError(\n" +
                "                {\n" +
                "                    inputElement: $(\"#company-name\"),\n" +
                "                    errorElement: $(\"#company-name-validation-error>span\"),\n" +
                "                    classForInputElement: classForInputBorderValidationError,\n" +
                "                    classForLabelInputElement: classForLabelValidationError,\n" +
                "                    container: editDialogSelector,\n" +
                "                    event: 'combobox-change'\n" +
                "                }\n" +
                "            );\n" +
                "\n" +
                "            resultCompanyRequired = false;\n" +
                "        };\n" +
                "\n" +
                "        if (isAppointmentRequired && vm.AppointmentIds() == '' && vm.AppointmentNames() == '') {\n" +
                "            $.Calvanex.InputValidationError(\n" +
                "                {\n" +
                "                    inputElement: $('.field-validation-valid[data-valmsg-for=\"AppointmentIds\"]'),\n" +
                "                    message: '");
            output.Write(string.Format(EmployeeResources.FieldIsRequired, EmployeeResources.Appointment));
            // StudyFlowsList() fails the check when it is an empty string, null or undefined.
            // After the checks, one tab is activated by priority: any attribute-rule failure
            // selects tab 0 even if the company also failed, then a company or appointment failure
            // selects tab 1, then study flows select tab 2. ClientFormValidate returns true only
            // when all four results are true. removeErrorFromCombobox hides the error and clears
            // the border and label error classes, finding labels inside the dialog by the input's
            // name and by its id.
            output.Write(
                "',\n" +
                "                    classForInputElement: classForInputBorderValidationError,\n" +
                "                    classForLabelInputElement: classForLabelValidationError,\n" +
                "                    container: editDialogSelector\n" +
                "                }\n" +
                "            );\n" +
                "\n" +
                "            resultAppointmentRequired = false;\n" +
                "        };\n" +
                "\n" +
                "        if (isStudyFlowsRequired && !vm.StudyFlowsList()) {\n" +
                "            $.Calvanex.InputValidationError(\n" +
                "                {\n" +
                "                    inputElement: $('.field-validation-valid[data-valmsg-for=\"StudyFlowsList\"]'),\n" +
                "                    message: '");
            output.Write(string.Format(EmployeeResources.FieldIsRequired, EmployeeResources.StudyFlows));
            // onSubmit cancels its triggering event, then normalizes both date fields. Each is
            // resolved through a throwaway IMask date mask and set to an empty string when the
            // mask yields no raw input, so placeholder-only text is not posted. The data array
            // lists every posted name explicitly, and an empty Surname or Name is sent as the
            // literal 'no value'. Combobox errors and each input's message are cleared before
            // ClientFormValidate runs.
            output.Write(
                "',\n" +
                "                    classForInputElement: classForInputBorderValidationError,\n" +
                "                    classForLabelInputElement: classForLabelValidationError,\n" +
                "                    container: editDialogSelector\n" +
                "                }\n" +
                "            );\n" +
                "\n" +
                "            resultStudyFlowsRequired = false;\n" +
                "        };\n" +
                "\n" +
                "        if (!isFormValid)\n" +
                "            $('li[data-index=0]').trigger(\"click\");\n" +
                "        else if (!resultCompanyRequired)\n" +
                "            $('li[data-index=1]').trigger(\"click\");\n" +
                "        else if (!resultAppointmentRequired)\n" +
                "            $('li[data-index=1]').trigger(\"click\");\n" +
                "        else if (!resultStudyFlowsRequired)\n" +
                "            $('li[data-index=2]').trigger(\"click\");\n" +
                "\n" +
                "        return isFormValid && resultCompanyRequired && resultAppointmentRequired && resultStudyFlowsRequired;\n" +
                "    }\n" +
                "\n" +
                "    function removeErrorFromCombobox(inputElement, errorElement) {\n" +
                "        $(errorElement).hide();\n" +
                "        $(inputElement).removeClass(classForInputBorderValidationError);\n" +
                "\n" +
                "        var elLabelForName = $(editDialogSelector + ' label[for=\"' + $(inputElement)[0].name + '\"]');\n" +
                "        var elLabelForId = $(editDialogSelector + ' label[for=\"' + $(inputElement)[0].id + '\"]');\n" +
                "\n" +
                "        if (!!elLabelForName && elLabelForName.length > 0)\n" +
                "            elLabelForName.removeClass(classForLabelValidationError);\n" +
                "\n" +
                "        if (!!elLabelForId && elLabelForId.length > 0)\n" +
                "            elLabelForId.removeClass(classForLabelValidationError);\n" +
                "\n" +
                "        $(inputElement).closest(\".calvanex-modern-combobox\").css(\"border-color\", \"\");\n" +
                "    }\n" +
                "\n" +
                "    function onSubmit(e) {\n" +
                "        e.preventDefault();\n" +
                "        beforeSubmit();\n" +
                "        prepareLabelForInputs();\n" +
                "        var isValid = true;\n" +
                "\n" +
                "        var emplyeeForm = $('#employee-edit-form');\n" +
                "\n" +
                "        var employee = ko.dataFor(emplyeeForm[0]);\n" +
                "\n" +
                "        var mask = IMask.createMask({\n" +
                "            mask: Date,\n" +
                "            min: new Date(1920, 0, 1),\n" +
                "            max: new Date(),\n" +
                "            lazy: false,\n" +
                "            placeholderChar: ''\n" +
                "        });\n" +
                "\n" +
                "        mask.resolve(employee.Birthday());\n" +
                "\n" +
                "        if (mask.rawInputValue == \"\")\n" +
                "            employee.Birthday('');\n" +
                "\n" +
                "        var maskForAbsenceDate = IMask.createMask({\n" +
                "            mask: Date,\n" +
                "            lazy: false,\n" +
                "            placeholderChar: ''\n" +
                "        });\n" +
                "\n" +
                "        maskForAbsenceDate.resolve(employee.AbsenceDate());\n" +
                "\n" +
                "        if (maskForAbsenceDate.rawInputValue == \"\")\n" +
                "            employee.AbsenceDate('');\n" +
                "\n" +
                "        var data = [\n" +
                "            { name: 'Employee.Id', value: employee.Id() },\n" +
                "            { name: 'Employee.Login', value: employee.Login() },\n" +
                "            { name: 'Employee.Password', value: employee.Password() },\n" +
                "            { name: 'Employee.LdapSchemeId', value: employee.LdapSchemeId() },\n" +
                "            { name: 'Employee.Surname', value: employee.Surname() == \"\" ? \"no value\" : employee.Surname() },\n" +
                "            { name: 'Employee.Name', value: employee.Name() == \"\" ? \"no value\" : employee.Name() },\n" +
                "            { name: 'Employee.GivenName', value: employee.GivenName() },\n" +
                "            { name: 'Employee.Number', value: employee.Number() },\n" +
                "            { name: 'Employee.KnowledgeControlReason', value: employee.KnowledgeControlReason() },\n" +
                "            { name: 'Employee.Email', value: employee.Email() },\n" +
                "            { name: 'Employee.Snils', value: employee.Snils() },\n" +
                "            { name: 'Employee.Birthday', value: employee.Birthday() },\n" +
                "            { name: 'Employee.DoNotInheritIndirectProfiles', value: viewModel.DoNotInheritIndirectProfiles() },\n" +
                "            { name: 'Employee.AutoKnowledgeControlReason', value: viewModel.AutoKnowledgeControlReason() },\n" +
                "            { name: 'Employee.IsVerified', value: viewModel.IsVerified() },\n" +
                "            { name: 'Employee.IsAbsent', value: employee.IsAbsent() },\n" +
                "            { name: 'Employee.AbsentReason', value: employee.AbsentReason() },\n" +
                "            { name: 'Employee.AbsenceDate', value: employee.AbsenceDate() },\n" +
                "            { name: 'Employee.IsNotificationsDisabled', value: employee.IsNotificationsDisabled() },\n" +
                "            { name: 'Employee.UILocale', value: employee.UILocale() },\n" +
                "            { name: 'Employee.AdditionalProperty_0', value: employee.AdditionalProperty_0() },\n" +
                "            { name: 'Employee.AdditionalProperty_1', value: employee.AdditionalProperty_1() },\n" +
                "            { name: 'Employee.AdditionalProperty_2', value: employee.AdditionalProperty_2() },\n" +
                "            { name: 'Employee.AdditionalProperty_3', value: employee.AdditionalProperty_3() },\n" +
                "            { name: 'Employee.AdditionalProperty_4', value: employee.AdditionalProperty_4() },\n" +
                "            { name: 'IsNew', value: employee.IsNew() },\n" +
                "            { name: 'Login', value: employee.Login() },\n" +
                "            { name: 'Password', value: employee.Password() },\n" +
                "            { name: 'CompanyName', value: employee.CompanyName() },\n" +
                "            { name: 'PlacementName', value: employee.PlacementName() },\n" +
                "            { name: 'AppointmentIds', value: employee.AppointmentIds() },\n" +
                "            { name: 'AppointmentNames', value: employee.AppointmentNames() },\n" +
                "            { name: 'ProfilesList', value: employee.ProfilesList() },\n" +
                "            { name: 'StudyFlowsList', value: employee.StudyFlowsList() },\n" +
                "            { name: 'GroupId', value: employee.GroupId() },\n" +
                "            { name: 'CompaniesList', value: employee.CompaniesList() },\n" +
                "            { name: 'Employee.DateOfConfirmPersonalData', value: employee.DateOfConfirmPersonalData() },\n" +
                "            { name: 'Employee.DateOfProcessingConsentedPersonalData', value: employee.DateOfProcessingConsentedPersonalData() }\n" +
                "        ];\n" +
                "\n" +
                "        var comboboxes = {\n" +
                "            CompanyName: { inputElement: \"#company-name\", errorElement: \"#company-name-validation-error>span\" },\n" +
                "            PlacementName: { inputElement: \"#placement-name\", errorElement: \"#placement-name-validation-error>span\" }\n" +
                "        };\n" +
                "\n" +
                "        $.each(comboboxes, function (k, v) {\n" +
                "            removeErrorFromCombobox(v.inputElement, v.errorElement);\n" +
                "        });\n" +
                "\n" +
                "        $.each($(\"#employee-edit-form input\"), function (k, v) {\n" +
                "            clearValidationError(v);\n" +
                "        });\n" +
                "\n" +
                "        if (!ClientFormValidate(emplyeeForm))\n" +
                "            isValid = false;\n" +
                "\n" +
                "        $(e.target).parent().prop(\"disabled\", true).addClass(\"ui-olimpbutton-disabled\").addClass(\"ui-state-disabled\");\n" +
                "\n" +
                "        $.post('");
            // The parent of the clicked element is disabled before posting and re-enabled in
            // always(), so a second submit is blocked until the request settles, on success or
            // failure. The request is sent whatever ClientFormValidate returned; isValid only
            // decides, in the response handler, whether the employees table reloads and the dialog
            // closes.
            output.Write(Url.Action("Edit", "Employee"));
            // When the response has isValid false, each error key is routed in up to three ways.
            // Keys in formFieldValidate show the server message at that element; codes in
            // fieldsWithOutMessage mark the input and its existing error element; CompanyName and
            // PlacementName write into their combobox span. Each key is pushed to
            // fieldsWithValidateError, which OffValidateErrorTab later prunes to clear a tab's
            // error classes once no key for it remains. Errors {Number, StudyFlows} select tab 1.
            // A falsy response only re-enables the button.
            output.Write(
                "', $.param(data), function (res) {\n" +
                "            var table = $('#employees-table').data('viewModel');\n" +
                "\n" +
                "\n" +
                "            if (res) {\n" +
                "                if (res.isValid != undefined && res.isValid == false) {\n" +
                "\n" +
                "                    var formFieldValidate = {\n" +
                "                        'Login': '#login-name',\n" +
                "                        'Name': '#Employee_Name',\n" +
                "                        'Surname': '#Employee_Surname',\n" +
                "                        'Birthday': '#Employee_Birthday',\n" +
                "                        'Snils': '#Employee_Snils',\n" +
                "                        'Email': '#Employee_Email',\n" +
                "                        'Number': '#Employee_Number',\n" +
                "                        'Group': '#group-view',\n" +
                "                        'Appointment': '#appointments-view',\n" +
                "                        'StudyFlows': '#studyflows-view'\n" +
                "                    };\n" +
                "\n" +
                "                    var fieldsWithOutMessage = {\n" +
                "                        LoginAlreadyTaken: { inputElement: '#login-name', errorElement: '#login-name-error' },\n" +
                "                        LoginLengthInvalid: { inputElement: '#login-name', errorElement: '#login-name-error' },\n" +
                "                        PasswordLengthInvalid: { inputElement: '#login-password', errorElement: '#login-password-error' },\n" +
                "                        NameLengthInvalid: { inputElement: '#Employee_Name', errorElement: '#Employee_Name-error' },\n" +
                "                        SurnameLengthInvalid: { inputElement: '#Employee_Surname', errorElement: '#Employee_Surname-error' },\n" +
                "                        GivenNameLengthInvalid: { inputElement: '#Employee_GivenName', errorElement: '#Employee_GivenName-error' },\n" +
                "                    };\n" +
                "\n" +
                "\n" +
                "                    if (res.errors) {\n" +
                "                        var employeeDataTab = false;\n" +
                "                        var companyTab = false;\n" +
                "                        var studyTab = false;\n" +
                "\n" +
                "                        $.each(res.errors, function (k, v) {\n" +
                "                            if (formFieldValidate[k]) {\n" +
                "                                $.Calvanex.InputValidationError(\n" +
                "                                    {\n" +
                "                                       inputElement: $(formFieldValidate[k]),\n" +
                "                                       message: v,\n" +
                "                                       classForInputElement: classForInputBorderValidationError,\n" +
                "                                       classForLabelInputElement: classForLabelValidationError,\n" +
                "                                       container: editDialogSelector\n" +
                "                                    }\n" +
                "                                );\n" +
                "                            }\n" +
                "\n" +
                "                            if (fieldsWithOutMessage[k]) {\n" +
                "                                $.Calvanex.InputValidationError(\n" +
                "                                    {\n" +
                "                                        inputElement: $(fieldsWithOutMessage[k].inputElement),\n" +
                "                                        errorElement: $(fieldsWithOutMessage[k].errorElement),\n" +
                "                                        classForInputElement: classForInputBorderValidationError,\n" +
                "                                        classForLabelInputElement: classForLabelValidationError,\n" +
                "                                        container: editDialogSelector\n" +
                "                                    }\n" +
                "                                );\n" +
                "                            }\n" +
                "                            employeeDataTab = k != 'Group' && k != 'Appointment' && k != 'Number' && k != 'CompanyName' && k != 'StudyFlows' && k != 'PlacementName' || employeeDataTab;\n" +
                "                            companyTab = k == 'Group' || k == 'Appointment' || k == 'Number' || k == 'CompanyName' || k == 'PlacementName' || companyTab;\n" +
                "                            studyTab = k == 'StudyFlows' || studyTab;\n" +
                "\n" +
                "                            if (comboboxes[k]) {\n" +
                "                                $(comboboxes[k].errorElement).text(v);\n" +
                "\n" +
                "                                $.Calvanex.InputValidationError(\n" +
                "                                    {\n" +
                "                                        inputElement: $(comboboxes[k].inputElement),\n" +
                "                                        errorElement: $(comboboxes[k].errorElement),\n" +
                "                                        classForInputElement: classForInputBorderValidationError,\n" +
                "                                        classForLabelInputElement: classForLabelValidationError,\n" +
                "                                        container: editDialogSelector,\n" +
                "                                        event: 'combobox-change'\n" +
                "                                    }\n" +
                "                                );\n" +
                "                            }\n" +
                "\n" +
                "                            fieldsWithValidateError.push(k);\n" +
                "                        });\n" +
                "\n" +
                "                        if (employeeDataTab)\n" +
                "                            $('li[data-index=0]').trigger(\"click\");\n" +
                "                        else if (companyTab)\n" +
                "                            $('li[data-index=1]').trigger(\"click\");\n" +
                "                        else if (studyTab)\n" +
                "                            $('li[data-index=2]').trigger(\"click\");\n" +
                "                    };\n" +
                "\n" +
                "                    isValid = false;\n" +
                "                }\n" +
                "\n" +
                "                if (!isValid)\n" +
                "                    return;\n" +
                "\n" +
                "                table.reload();\n" +
                "                $(editDialogSelector).olimpdialog('close');\n" +
                "            }\n" +
                "        }).always(function () {\n" +
                "            $(e.target).parent().prop(\"disabled\", false).removeClass(\"ui-olimpbutton-disabled\").removeClass(\"ui-state-disabled\");\n" +
                "        });\n" +
                "    }\n" +
                "\n" +
                "    function clearValidationError(selector) {\n" +
                "        var $el = $(selector);\n" +
                "        var $message = $el.parent().find(\".calvanex-validation-error-new-form\").children();\n" +
                "\n" +
                "        if ($message.children().length > 0) {\n" +
                "            $message.children().remove();\n" +
                "        }\n" +
                "        if ($el.hasClass('input-validation-error')) {\n" +
                "            $el.removeClass('input-validation-error').addClass('valid');\n" +
                "        }\n" +
                "    }\n" +
                "\n" +
                "    function initVerticalTabs() {\n" +
                "        var tabs = $('ul.tabs .tab');\n" +
                "        var container = $('.v-tabs-content');\n" +
                "        var lastAnchor = $('.v-tab-block > .anchor-mark').last();\n" +
                "\n" +
                "        var fillerHeight = container.outerHeight() - lastAnchor.outerHeight();\n" +
                "\n" +
                "        if (fillerHeight < 0)\n" +
                "            fillerHeight = 0;\n" +
                "\n" +
                "        $(\"#container-filler\").height(fillerHeight);\n" +
                "\n" +
                "        var tabsPosArray = tabs.map(function (i, obj) {\n" +
                "            var destAnchor = $(obj).attr('anchor');\n" +
                "            var destTo = $('#' + destAnchor);\n" +
                "            return { offsetTop: destTo[0].offsetTop - container.position().top, obj: obj };\n" +
                "        }).sort(function (a, b) {\n" +
                "            return a.offsetTop - b.offsetTop;\n" +
                "        });\n" +
                "\n" +
                "        var scrollHandler = function () {\n" +
                "            var ticking = container.data(\"ticking\");\n" +
                "\n" +
                "            if (!ticking) {\n" +
                "                window.requestAnimationFrame(() => {\n" +
                "                    var pos = container.scrollTop();\n" +
                "                    var idx = 0;\n" +
                "\n" +
                "                    for (var i = 0; i < tabsPosArray.length; i++) {\n" +
                "                        if (tabsPosArray[i].offsetTop <= pos)\n" +
                "                            idx = i;\n" +
                "                        else\n" +
                "                            break;\n" +
                "                    }\n" +
                "\n" +
                "                    deactivateTabs(tabs);\n" +
                "                    $(tabsPosArray[idx].obj).addClass('active');\n" +
                "                    $(tabsPosArray[idx].obj).removeClass('no-valide');\n" +
                "\n" +
                "                    container.data(\"ticking\", false);\n" +
                "                });\n" +
                "\n" +
                "                container.data(\"ticking\", true);\n" +
                "            }\n" +
                "        }\n" +
                "\n" +
                "        tabs.on('click', function (e) {\n" +
                "            e.preventDefault();\n" +
                "            deactivateTabs();\n" +
                "\n" +
                "            $(this).addClass('active');\n" +
                "            $(this).removeClass('no-valide');\n" +
                "\n" +
                "            var destAnchor = $(this).attr('anchor');\n" +
                "            var destTo = $('#' + destAnchor);\n" +
                "            var posScrollTop = destTo.position().top + container.scrollTop() - container.position().top;\n" +
                "\n" +
                "            if (container[0].scrollHandler !== undefined)\n" +
                "                container[0].removeEventListener(\"scroll\", container[0].scrollHandler);\n" +
                "\n" +
                "            container.animate(\n" +
                "                {\n" +
                "                    scrollTop: parseInt(posScrollTop)\n" +
                "                },\n" +
                "                {\n" +
                "                    duration: 'fast',\n" +
                "                    done: function () {\n" +
                "                        setTimeout(function () {\n" +
                "                            container[0].addEventListener(\"scroll\", container[0].scrollHandler);\n" +
                "                        }, 100);\n" +
                "                    }\n" +
                "                });\n" +
                "        });\n" +
                "\n" +
                "        function deactivateTabs() {\n" +
                "            for (var i = 0; i < tabs.length; i++) {\n" +
                "                if ($(tabs[i]).hasClass('active')) {\n" +
                "                    $(tabs[i]).trigger('onLeave');\n" +
                "                    $(tabs[i]).removeClass('active');\n" +
                "                    if ($(tabs[i]).hasClass('has-no-valide-fileds')) {\n" +
                "                        $(tabs[i]).addClass('no-valide');\n" +
                "                    }\n" +
                "                }\n" +
                "            }\n" +
                "        };\n" +
                "\n" +
                "        if (container[0].scrollHandler === undefined)\n" +
                "            container[0].scrollHandler = scrollHandler;\n" +
                "        else\n" +
                "            container[0].removeEventListener(\"scroll\", container[0].scrollHandler);\n" +
                "\n" +
                "        container[0].addEventListener(\"scroll\", container[0].scrollHandler);\n" +
                "    }\n" +
                "\n" +
                "    function onOpen(ev) {\n" +
                "        afterApply();\n" +
                "        initVerticalTabs();\n" +
                "\n" +
                "        var $loadFromLdapButton = $(\"#load-from-ldap-button\");\n" +
                "\n" +
                "        $loadFromLdapButton.prop(\"disabled\", !hasLdapScheme(\"#login-name\"));\n" +
                "\n" +
                "        $(\"#login-name\").off('input').on('input', function () {\n" +
                "            $loadFromLdapButton.prop(\"disabled\", !hasLdapScheme(this));\n" +
                "        });\n" +
                "\n" +
                "        $('.employee-checkbox').on('keydown', function (event) {\n" +
                "            if (event.key === ' ' || event.code === 'Space') {\n" +
                "                event.preventDefault();\n" +
                "                this.click();\n" +
                "            }\n" +
                "        });\n" +
                "\n" +
                "        $(\".inplace-window\").on('keydown', function (event) {\n" +
                "            if (event.key === ' ' || event.code === 'Enter' || event.code === 'NumpadEnter') {\n" +
                "                event.preventDefault();\n" +
                "                this.click();\n" +
                "            }\n" +
                "        });\n" +
                "\n" +
                "        $loadFromLdapButton.click(function (ev) {\n" +
                "            var dialog = $('#edit-dialog').wrapInner('<div class=\"edit-action-content-wrapper\"></div>');\n" +
                "            var sourceModel = dialog.data('sourceModel'),\n" +
                "                itemModel = dialog.data('itemModel');\n" +
                "            var data = {\n" +
                "                model: sourceModel,\n" +
                "                event: ev,\n" +
                "                values: itemModel\n" +
                "            };\n" +
                "            loadUserFromLdapByLogin(data);\n" +
                "        });\n" +
                "        $('.hide-elements').removeClass('hide-elements');\n" +
                "\n" +
                "        var saveButtonIndex = 10;\n" +
                "        $(ev.uiDialog.find('button')[saveButtonIndex]).prop(\"disabled\", false).removeClass(\"ui-olimpbutton-disabled\").removeClass(\"ui-state-disabled\");\n" +
                "\n" +
                "        var cancelButtonIndex = 13;\n" +
                "        var cancelButton = $(ev.uiDialog.find('button')[cancelButtonIndex]);\n" +
                "        cancelButton.addClass('button-color-white');\n" +
                "\n" +
                "        var data = ko.dataFor(ev.uiDialog.find(\"#employee-edit-form\")[0]);\n" +
                "        ko.mapping.fromJS(data, {}, viewModel);\n" +
                "        if (data.IsNew()) {\n" +
                "            $('#IsNew').val(\"True\");\n" +
                "        }\n" +
                "\n" +
                "        resizeAddDialogInputs();\n" +
                "\n" +
                "        var isReadOnlyProfession = data.IsReadOnlyProfession() || !!data.DateOfConfirmPersonalData();\n" +
                "        var isReadOnlyCompany = data.IsReadOnlyCompany();\n" +
                "        var isReadOnlyPlacement = data.IsReadOnlyPlacement();\n" +
                "        var isReadOnlyKnowledgeControlReason = data.IsReadOnlyKnowledgeControlReason();\n" +
                "        var isReadOnlyStudyFlows = data.IsReadOnlyStudyFlows();\n" +
                "\n" +
                "        if (data.IsNew()) {\n" +
                "            $('#load-from-ldap-button').removeClass('hidden');\n" +
                "\n" +
                "            var groupFilter = $(\"#scrolling-groups-filter-view\")[0];\n" +
                "            var selected = groupFilter.selected;\n" +
                "\n" +
                "            var firstSelectedId = \"\";\n" +
                "            if (selected.length > 0)\n" +
                "                firstSelectedId = selected[0].id;\n" +
                "\n" +
                "            var params = {\n" +
                "                id: firstSelectedId\n" +
                "            };\n" +
                "\n" +
                "            $.post('/Admin/GroupsTreeData/GetScrollUserGroups', params, function (json) {\n" +
                "                var examGroups = $(\"#group-view\")[0];\n" +
                "                examGroups.items = json;\n" +
                "                var tagsForDisplay = json.filter(function (e) { return e.selected; });\n" +
                "                renderTags('#group-view', tagsForDisplay);\n" +
                "            });\n" +
                "\n" +
                "            var studyflowsFilter = $(\"#scrolling-study-flows-filter-view\")[0];\n" +
                "\n" +
                "            if (studyflowsFilter && !!studyflowsFilter.selected && studyflowsFilter.selected.length > 0) {\n" +
                "                var tagsStudyFlowForDisplay = studyflowsFilter.selected.map(function (e) { return e.name; });\n" +
                "                var studyFlowSelectedItems = [];\n" +
                "                for (var i = 0; i < tagsStudyFlowForDisplay.length; i++) {\n" +
                "                    studyFlowSelectedItems.push({ name: tagsStudyFlowForDisplay[i] });\n" +
                "                }\n" +
                "                var canDeleteStudyFlowTags = !isReadOnlyStudyFlows;\n" +
                "                renderTags('#studyflows-view', studyFlowSelectedItems, canDeleteStudyFlowTags);\n" +
                "            }\n" +
                "\n" +
                "        } else {\n" +
                "            $('#load-from-ldap-button').addClass('hidden');\n" +
                "            var params = {\n" +
                "                employeeId: $('#Employee_Id').val()\n" +
                "            };\n" +
                "\n" +
                "            $.post('/Admin/GroupsTreeData/GetScrollEmployeeAppointments', params, function (data)\n" +
                "            {\n" +
                "                var items = [];\n" +
                "                if (data && data.length > 0) {\n" +
                "                    var prefix = 'a#';\n" +
                "                    for (var i = 0; i < data.length; i++) {\n" +
                "                        if (data[i].id.indexOf(prefix) >= 0) {\n" +
                "                            items.push({ id: data[i].id.substring(prefix.length, data[i].id.length), name: data[i].name });\n" +
                "                        }\n" +
                "                    }\n" +
                "                }\n" +
                "\n" +
                "                var canDeleteAppointmentTags = !isReadOnlyProfession;\n" +
                "                renderTags('#appointments-view', items, canDeleteAppointmentTags);\n" +
                "            });\n" +
                "\n" +
                "            $.post('");
            // onOpen runs initVerticalTabs and wires keyboard access: Space on checkbox divs, and
            // Space or Enter on in-place selector icons. It re-enables the save button and styles
            // cancel, both picked by fixed position among the dialog's buttons. It then updates
            // viewModel from the form model and sets '#IsNew' to True for a new employee. A new
            // employee gets, as initial tags, the first group selected in the page's group filter
            // and any study flows selected in its study-flow filter. For an existing employee,
            // appointments, companies (from this action) and the group are loaded by separate
            // posts.
            output.Write(Url.Action("GetScrollEmployeeCompanies", "GroupsTreeData"));
            // Appointment ids from the server carry an 'a#' prefix; only prefixed ids become tags,
            // with the prefix stripped, so 'a#15' gives 15. Read-only flags are applied after the
            // requests start. Appointments also count as read-only once personal data is
            // confirmed, and read-only combobox icons swap to their disabled variants. The group
            // tag uses only the last returned element. Profiles and study flows come from strings
            // split on '#' and ';', with empty parts dropped: 'A#B#' gives tags A and B. Birthday
            // years run from 1920 to the current year.
            output.Write(
                "', params, function (data) {\n" +
                "                var items = [];\n" +
                "                if (data && data.length > 0) {\n" +
                "                    for (var i = 0; i < data.length; i++) {\n" +
                "                        items.push(data[i]);\n" +
                "                    }\n" +
                "                }\n" +
                "                renderTags('#companies-view', items, !isReadOnlyCompany);\n" +
                "            });\n" +
                "\n" +
                "            if (isReadOnlyProfession)\n" +
                "                disableAppointmentsField();\n" +
                "\n" +
                "            if (data.IsReadOnlyGroup()) {\n" +
                "                disableGroupField();\n" +
                "            }\n" +
                "\n" +
                "            if (isReadOnlyStudyFlows) {\n" +
                "                disableStudyFlowsField();\n" +
                "            }\n" +
                "\n" +
                "            if (isReadOnlyCompany) {\n" +
                "                $(\".employee-company\").find(\".calvanex-modern-combobox-closed-icon\")\n" +
                "                    .removeClass('calvanex-modern-combobox-closed-icon')\n" +
                "                    .addClass('calvanex-modern-combobox-closed-disable-icon');\n" +
                "\n" +
                "                disableCompaniesField();\n" +
                "            }\n" +
                "\n" +
                "            if (isReadOnlyPlacement) {\n" +
                "                $(\".employee-placement\").find(\".calvanex-modern-combobox-closed-icon\")\n" +
                "                    .removeClass('calvanex-modern-combobox-closed-icon')\n" +
                "                    .addClass('calvanex-modern-combobox-closed-disable-icon');\n" +
                "            }\n" +
                "\n" +
                "            if (isReadOnlyKnowledgeControlReason) {\n" +
                "                $(\"#knowledge-control-reason-combobox\").find(\".calvanex-modern-combobox-closed-icon\")\n" +
                "                    .removeClass('calvanex-modern-combobox-closed-icon')\n" +
                "                    .addClass('calvanex-modern-combobox-closed-disable-icon');\n" +
                "            }\n" +
                "            \n" +
                "            $.post('/Admin/GroupsTreeData/GetScrollEmployeeGroup', params, function(data) {\n" +
                "                if (data && data.length > 0) {\n" +
                "                    renderTags('#group-view', [{ id: data[data.length - 1].id, name: data[data.length - 1].name }]);\n" +
                "                }\n" +
                "            });\n" +
                "\n" +
                "            var profiles = data.ProfilesList().split('#');\n" +
                "            var items = [];\n" +
                "            for (var i = 0; i < profiles.length; i++) {\n" +
                "                if (profiles[i])\n" +
                "                    items.push({ name: profiles[i] });\n" +
                "            }\n" +
                "            renderTags('#profiles-view', items, true);\n" +
                "\n" +
                "            var studyflows = data.StudyFlowsList().split(';');\n" +
                "            var items = [];\n" +
                "            for (var i = 0; i < studyflows.length; i++) {\n" +
                "                if (studyflows[i])\n" +
                "                    items.push({ name: studyflows[i] });\n" +
                "            }\n" +
                "            var canDeleteStudyFlowTags = !isReadOnlyStudyFlows;\n" +
                "            renderTags('#studyflows-view', items, canDeleteStudyFlowTags);\n" +
                "        }\n" +
                "\n" +
                "        addScrollToSelectedProfilesContainer();\n" +
                "        \n" +
                "        disableUILocaleDropDown(data.IsReadOnlyUILocale());\n" +
                "\n" +
                "        disableKnowledgeControlReasonDropDown(data.AutoKnowledgeControlReason(), data.IsReadOnlyKnowledgeControlReason() || !!data.DateOfConfirmPersonalData());\n" +
                "\n" +
                "        $('#Employee_Birthday').datepicker(\"option\", \"yearRange\", \"1920:+0\");\n" +
                "\n" +
                "        $('#Employee_AbsenceDate').datepicker(\"option\", \"yearRange\", \"2000:3000\");\n" +
                "\n" +
                "        var dateOfConfirmPersonalData = data.DateOfConfirmPersonalData();\n" +
                "\n" +
                "        if (dateOfConfirmPersonalData) {\n" +
                "            var personalDataConfirmationHtml =\n" +
                "                \"<div id='title-personal-data-confirmation' class='personal-data-confirmation'>\" +\n" +
                "                    \"<a class='personal-data-edit-lock' \" +\n" +
                "                        \"role = 'button' onclick = 'confirmResetPersonalDataConfirmation()' \" +\n" +
                "                        \"onmouseover='togglePersonalDataConfirmationBlock(event)' \" +\n" +
                "                        \"onmouseout='togglePersonalDataConfirmationBlock(event)'>\" +\n" +
                "                    \"</a>\" +\n" +
                "                    \"<div>\" +\n" +
                "                        '");
            // The confirmation header is built as a string on the client, joining this label with
            // the date, and is inserted after the dialog title on every open. onClose removes it
            // by id, so reopening does not duplicate it. Its lock icon starts the reset flow
            // through confirmResetPersonalDataConfirmation.
            output.Write(EmployeeResources.PersonalDataConfirmation);
            output.Write(
                " ' + dateOfConfirmPersonalData +\n" +
                "                    \"</div>\" +\n" +
                "                    \"<div class='personal-data-confirmation-block' style='display: none'>\" +\n" +
                "                        \"<table>\" +\n" +
                "                            \"<tr>\" +\n" +
                "                                \"<td>\" + '");
            // Tooltip text inside the hidden block that togglePersonalDataConfirmationBlock shows
            // and hides on hover over the lock icon.
            output.Write(EmployeeResources.PersonalDataConfirmationTooltip);
            // Scrolling the tabs container hides both datepickers and closes any open combobox
            // autocomplete, so popups are not left at stale positions. Windows 1280px wide or
            // narrower place the dialog 10px from the left at 1240px wide. The Snils rule passes
            // when its requirement is off or the trimmed value is non-empty, and the birthday rule
            // also treats the mask's empty placeholder as missing. The highlight defaults find a
            // label by id, then by name, first in the parent, then in the grandparent.
            output.Write(
                "' + \"</td>\" +\n" +
                "                            \"</tr>\" +\n" +
                "                        \"</table>\" +\n" +
                "                    \"</div>\" +\n" +
                "                \"</div>\";\n" +
                "\n" +
                "            $('#calvanex-dialog-title-edit-dialog').after(personalDataConfirmationHtml);\n" +
                "        }\n" +
                "\n" +
                "        $('.v-tabs-content').scroll(function () {\n" +
                "            $(\"#Employee_Birthday\").datepicker(\"hide\");\n" +
                "            $(\"#Employee_Birthday\").blur();\n" +
                "            $(\"#Employee_AbsenceDate\").datepicker(\"hide\");\n" +
                "            $(\"#Employee_AbsenceDate\").blur();\n" +
                "            $(\".calvanex-combobox-input\").each(function (index, combobox) {\n" +
                "                var autocomplete = $(combobox).data(\"ui-autocomplete\");\n" +
                "                if (autocomplete)\n" +
                "                    autocomplete[\"close\"]();\n" +
                "            });\n" +
                "        });\n" +
                "\n" +
                "        $('#anchor-employee-data > div:nth-child(2)').css({ \"flex-wrap\": \"wrap\" });\n" +
                "        $('#anchor-employee-data > div:nth-child(2) > div').css({ \"margin-bottom\": \"24px\" });\n" +
                "        $('#anchor-employee-data > div:nth-child(2)').css({ \"margin-bottom\": \"0px\" });\n" +
                "\n" +
                "        if ($(window).width() <= 1280) {\n" +
                "            ev.uiDialog.css({ 'left': 10 });\n" +
                "            ev.uiDialog.width(1240);\n" +
                "        };\n" +
                "    }\n" +
                "    function onClose(ev) {\n" +
                "        $('#title-personal-data-confirmation').remove();\n" +
                "    }\n" +
                "\n" +
                "    $.validator.addMethod('isrequiredsnilsswitchablevalidator', function (value, element, params) {\n" +
                "        var vm = ko.dataFor(element);\n" +
                "\n" +
                "        var isSnilsRequired = false;\n" +
                "\n" +
                "        if (vm)\n" +
                "            isSnilsRequired = vm.IsSnilsRequirementEnabled();\n" +
                "\n" +
                "        if (!isSnilsRequired || (isSnilsRequired && value.trim()))\n" +
                "            return true;\n" +
                "\n" +
                "        return false;\n" +
                "    });\n" +
                "\n" +
                "    $.validator.setDefaults({\n" +
                "        highlight: function (element, errorClass) {\n" +
                "\n" +
                "            $(element).addClass(errorClass);\n" +
                "            var label = $(element).parent().find(\"[for='\" + element.id + \"']\");\n" +
                "\n" +
                "            if (label.length == 0)\n" +
                "                label = $(element).parent().find(\"[for='\" + element.name + \"']\");\n" +
                "\n" +
                "            if (label.length == 0)\n" +
                "                label = $(element).parent().parent().find(\"[for='\" + element.id + \"']\");\n" +
                "\n" +
                "            if (label.length == 0)\n" +
                "                label = $(element).parent().parent().find(\"[for='\" + element.name + \"']\");\n" +
                "\n" +
                "            label.addClass('input-label-validation-error');\n" +
                "        },\n" +
                "        unhighlight: function (element, errorClass, validClass) {\n" +
                "            $(element).removeClass(errorClass);\n" +
                "            var label = $(element).parent().find(\"[for='\" + element.id + \"']\");\n" +
                "\n" +
                "            if (label.length == 0)\n" +
                "                label = $(element).parent().find(\"[for='\" + element.name + \"']\");\n" +
                "\n" +
                "            if (label.length == 0)\n" +
                "                label = $(element).parent().parent().find(\"[for='\" + element.id + \"']\");\n" +
                "\n" +
                "            if (label.length == 0)\n" +
                "                label = $(element).parent().parent().find(\"[for='\" + element.name + \"']\");\n" +
                "\n" +
                "            label.removeClass('input-label-validation-error');\n" +
                "        },\n" +
                "    });\n" +
                "\n" +
                "    $.validator.addMethod('isrequiredbirthdayswitchablevalidator', function (value, element, params) {\n" +
                "        var emptyDate = \"__.__.____\";\n" +
                "        var vm = ko.dataFor(element);\n" +
                "\n" +
                "        var isBirthdayRequired = false;\n" +
                "\n" +
                "        if (vm)\n" +
                "            isBirthdayRequired = vm.IsBirthdayRequirementEnabled();\n" +
                "\n" +
                "        if (!isBirthdayRequired || (isBirthdayRequired && value && value != emptyDate))\n" +
                "            return true;\n" +
                "\n" +
                "        return false;\n" +
                "    });\n" +
                "\n" +
                "    $.validator.unobtrusive.adapters.addBool(\"isrequiredsnilsswitchablevalidator\");\n" +
                "    $.validator.unobtrusive.adapters.addBool(\"isrequiredbirthdayswitchablevalidator\");\n" +
                "\n" +
                "    function openGroupSelectWindow(e) {\n" +
                "        $('.field-validation-valid[data-valmsg-for=\"GroupId\"]').text(\"\");\n" +
                "        openDialogWindow('#group-tree-tab', getGroup, clickHandler, getAppearance, e);\n" +
                "\n" +
                "        function getAppearance() {\n" +
                "            $(\"#scrolling-group input.search-input\").focus();\n" +
                "        }\n" +
                "\n" +
                "        function getGroup() {\n" +
                "            var groupId = 0;\n" +
                "            var itemId = $('#group-view .tag-text').data('itemId');\n" +
                "            if (itemId)\n" +
                "                groupId = itemId;\n" +
                "\n" +
                "            var params = {\n" +
                "                id: groupId\n" +
                "            };\n" +
                "\n" +
                "            $.post('/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser', params, function (data) {\n" +
                "                var scrollingGroup = $(\"#scrolling-group\")[0];\n" +
                "                scrollingGroup.items = data;\n" +
                "            });\n" +
                "        }\n" +
                "\n" +
                "        function clickHandler() {\n" +
                "            var scrollingGroup = $('#scrolling-group')[0];\n" +
                "            var selected = scrollingGroup.selected;\n" +
                "\n" +
                "            if (selected && selected.length > 0) {\n" +
                "                var branches = scrollingGroup.branches;\n" +
                "                var items = [];\n" +
                "                if (branches && branches.length > 0) {\n" +
                "                    var item = branches[branches.length - 1];\n" +
                "                    item.children = [];\n" +
                "                    items.push(item);\n" +
                "                }\n" +
                "                \n" +
                "                renderTags('#group-view', items);\n" +
                "                return true;\n" +
                "            } else {\n" +
                "                $.Calvanex.showError('");
            // In the group window, getGroup posts the id of the current group tag, or 0 when there
            // is none, and loads the selectable groups. On confirm, the last branch of the tree
            // path becomes the single group tag, with its children emptied. Confirming with
            // nothing selected shows this required-group error and returns false, which keeps the
            // selector open.
            output.Write(ErrorResources.RequiredGroup);
            // openAppointmentSelectWindow reads the current group tag's id, or 0 when there is
            // none, then returns without opening once personal data is confirmed. Otherwise it
            // clears the appointment message and opens the appointment selector.
            output.Write(
                "');\n" +
                "                return false;\n" +
                "            }\n" +
                "        }\n" +
                "    }\n" +
                "\n" +
                "    function openAppointmentSelectWindow(e) {\n" +
                "        var data = ko.dataFor($(\"#employee-edit-form\")[0]);\n" +
                "\n" +
                "        var groupId = 0;\n" +
                "        var itemId = $('#group-view .tag-text').data('itemId');\n" +
                "        if (itemId)\n" +
                "            groupId = itemId;\n" +
                "\n" +
                "        if (data.DateOfConfirmPersonalData()) {\n" +
                "            return;\n" +
                "        }\n" +
                "\n" +
                "        $('.field-validation-valid[data-valmsg-for=\"AppointmentIds\"]').text(\"\");\n" +
                "        openDialogWindow('#appointment-tree-tab', getAppointments, clickHandler, getAppearance, e);\n" +
                "\n" +
                "        var employeeAppointment = $(\"#scrolling-appointments\")[0];\n" +
                "\n" +
                "        ");
            // Only when the model's DoNotAddAppointmentsToGroup is true does the output contain
            // the line that sets the appointment tree's parentId to the group id read above.
            if (Model.DoNotAddAppointmentsToGroup)
            {
                output.Write("\n            employeeAppointment.parentId = groupId;\n        ");
            }
            // The createItem handler is removed before being added, so repeated opens do not stack
            // it. It posts the new name with the group id. A failed response shows its message at
            // the window's search field; a success sets allowCreateScrollItem to 'a#' + Id + '_' +
            // parrentGroups, for example 'a#7_3' for Id 7 and parrentGroups 3. getAppointments
            // marks an item selected when its id equals 'a#' plus an existing tag's itemId. On
            // confirm, only branches with the 'a#' prefix become tags, with the prefix stripped.
            output.Write(
                "\n" +
                "\n" +
                "        $(employeeAppointment).off('createItem').on('createItem', function (e) {\n" +
                "            var data = {\n" +
                "                name: e.detail,\n" +
                "                groupId: groupId\n" +
                "            };\n" +
                "\n" +
                "            $.post('/Admin/Appointment/CreateFromAppointmentTree', data, function (res) {\n" +
                "                if (res.isValid != undefined && !res.isValid && res.message) {\n" +
                "                    showErrorInSelectWindow($('#scrolling-appointments .search-input'), res.message, '#appointment-tree-tab');\n" +
                "                    return;\n" +
                "                }\n" +
                "\n" +
                "                employeeAppointment.allowCreateScrollItem = 'a#' + res.Id + '_' + res.parrentGroups;\n" +
                "            });\n" +
                "        });\n" +
                "\n" +
                "        function getAppearance() {\n" +
                "            $(\"#scrolling-appointments input.search-input\").focus();\n" +
                "        }\n" +
                "\n" +
                "        function getAppointments() {\n" +
                "            var params = {\n" +
                "                id: $('#Employee_Id').val(),\n" +
                "                isNew: $('#IsNew').val()\n" +
                "            };\n" +
                "\n" +
                "            $.post('/Admin/GroupsTreeData/GetScrollAppointmentsAvailibleForEmployee', params, function(data) {\n" +
                "                var appointmentIds = [];\n" +
                "                $('#appointments-view .tag-text').each(function() {\n" +
                "                    appointmentIds.push(\"a#\" + $(this).data().itemId);\n" +
                "                });\n" +
                "\n" +
                "                if (appointmentIds.length > 0) {\n" +
                "                    for (var i = 0; i < data.length; i++) {\n" +
                "                        for (var j = 0; j < appointmentIds.length; j++) {\n" +
                "                            if (appointmentIds[j] === data[i].id) {\n" +
                "                                data[i].selected = true;\n" +
                "                                break;\n" +
                "                            }\n" +
                "                        }\n" +
                "                    }\n" +
                "                }\n" +
                "\n" +
                "                var employeeAppointmentView = $(\"#scrolling-appointments\")[0];\n" +
                "                employeeAppointmentView.items = data;\n" +
                "            });\n" +
                "        }\n" +
                "\n" +
                "        function clickHandler() {\n" +
                "            var branches = $('#scrolling-appointments')[0].branches;\n" +
                "            if (branches && branches.length > 0) {\n" +
                "                var item = branches[branches.length - 1];\n" +
                "                item.children = [];\n" +
                "            }\n" +
                "\n" +
                "            var items = [];\n" +
                "            if (branches && branches.length > 0) {\n" +
                "                for (var i = 0; i < branches.length; i++) {\n" +
                "                    if (branches[i].id.indexOf('a#') >= 0) {\n" +
                "                        items.push({id: branches[i].id.substring(\"a#\".length, branches[i].id.length), name: branches[i].name });\n" +
                "                    }\n" +
                "                }\n" +
                "            }\n" +
                "            renderTags('#appointments-view', items, true);\n" +
                "\n" +
                "            if (items.length > 0)\n" +
                "                setMessage($('#appointments-view'),'');\n" +
                "\n" +
                "            return true;\n" +
                "        }\n" +
                "    }\n" +
                "\n" +
                "    function openStudyFlowSelectWindow(e) {\n" +
                "        openDialogWindow('#studyflow-tree-tab', getStudyFlows, clickHandler, getAppearance, e);\n" +
                "\n" +
                "        function getAppearance() {\n" +
                "            $(\"#scrolling-studyflows input.search-input\").focus();\n" +
                "        }\n" +
                "\n" +
                "        function getStudyFlows() {\n" +
                "            $.post('/Admin/GroupsTreeData/GetScrollStudyFlowsAssignedToCurrentSystemUser', function (data) {\n" +
                "                var studyflows = [];\n" +
                "                $('#studyflows-view .tag-text').each(function () {\n" +
                "                    studyflows.push($(this).text());\n" +
                "                });\n" +
                "\n" +
                "                if (studyflows.length > 0) {\n" +
                "                    for (var i = 0; i < data.length; i++) {\n" +
                "                        for (var j = 0; j < studyflows.length; j++) {\n" +
                "                            if (studyflows[j] === data[i].name) {\n" +
                "                                data[i].selected = true;\n" +
                "                                break;\n" +
                "                            }\n" +
                "                        }\n" +
                "                    }\n" +
                "                }\n" +
                "                var scrollingStudyflows = $(\"#scrolling-studyflows\")[0];\n" +
                "                scrollingStudyflows.items = data;\n" +
                "            });\n" +
                "        }\n" +
                "\n" +
                "        function clickHandler() {\n" +
                "            var branches = $('#scrolling-studyflows')[0].branches;\n" +
                "            var items = [];\n" +
                "            if (branches && branches.length > 0) {\n" +
                "                var item = branches[branches.length - 1];\n" +
                "                item.children = [];\n" +
                "\n" +
                "                for (var i = 0; i < branches.length; i++) {\n" +
                "                    items.push({ name: branches[i].name });\n" +
                "                }\n" +
                "            }\n" +
                "\n" +
                "            renderTags('#studyflows-view', items, true);\n" +
                "\n" +
                "            if (items.length > 0)\n" +
                "                setMessage($('#studyflows-view'), '');\n" +
                "\n" +
                "            return true;\n" +
                "        }\n" +
                "    }\n" +
                "\n" +
                "    function openCompanySelectWindow(e) {\n" +
                "        openDialogWindow('#company-tree-tab', getCompanies, clickHandler, getAppearance, e);\n" +
                "\n" +
                "        function getAppearance() {\n" +
                "            $(\"#scrolling-companies input.search-input\").focus();\n" +
                "        }\n" +
                "\n" +
                "        function getCompanies() {\n" +
                "            $.post('");
            // The study-flow and company windows match existing tags to loaded items by name text,
            // not by id. The company loader then removes any item whose name equals the main
            // company's combobox text, so the main company cannot also be picked as an additional
            // company. All three confirm handlers empty the last branch's children before building
            // tags.
            output.Write(Url.Action("GetScrollComapiesAssignedToCurrentSystemUser", "GroupsTreeData"));
            // openDialogWindow calls the loader first, then swaps the main tab for the selector
            // tab inside the same dialog. It hides the button pane and grows the dialog by the
            // pane's height, so a 500px body with a 60px pane becomes 560px. It also saves what
            // restoreContentDialog needs to undo the swap. Confirm and cancel handlers are removed
            // before being bound, and confirm restores only when clickHandler returns true. The
            // first Escape restores the main tab and rebinds Escape to close the whole dialog.
            output.Write(
                "', function (data) {\n" +
                "                var companies = [];\n" +
                "                $('#companies-view .tag-text').each(function () {\n" +
                "                    companies.push($(this).text());\n" +
                "                });\n" +
                "\n" +
                "                if (companies.length > 0) {\n" +
                "                    for (var i = 0; i < data.length; i++) {\n" +
                "                        for (var j = 0; j < companies.length; j++) {\n" +
                "                            if (companies[j] === data[i].name) {\n" +
                "                                data[i].selected = true;\n" +
                "                                break;\n" +
                "                            }\n" +
                "                        }\n" +
                "                    }\n" +
                "                }\n" +
                "\n" +
                "                if (data.length > 0) {\n" +
                "                    var mainCompanyName = $('#company-name').data().uiCombobox.textBox.val();\n" +
                "\n" +
                "                    data = $.grep(data, function (item) {\n" +
                "                        return item.name !== mainCompanyName;\n" +
                "                    })\n" +
                "                }\n" +
                "\n" +
                "                var scrollingCompanies = $('#scrolling-companies')[0];\n" +
                "                scrollingCompanies.items = data;\n" +
                "            })\n" +
                "        }\n" +
                "\n" +
                "        function clickHandler() {\n" +
                "            var branches = $('#scrolling-companies')[0].branches;\n" +
                "            var items = [];\n" +
                "\n" +
                "            if (branches && branches.length > 0) {\n" +
                "                var item = branches[branches.length - 1];\n" +
                "                item.children = [];\n" +
                "\n" +
                "                for (var i = 0; i < branches.length; i++) {\n" +
                "                    items.push({ name: branches[i].name });\n" +
                "                }\n" +
                "            }\n" +
                "\n" +
                "            renderTags('#companies-view', items, true);\n" +
                "\n" +
                "            if (items.length > 0)\n" +
                "                setMessage($('#companies-view'), '');\n" +
                "\n" +
                "            return true;\n" +
                "        }\n" +
                "    }\n" +
                "\n" +
                "    function openProfilesSelectWindow(e) {\n" +
                "        openDialogWindow('#profiles-tree-tab', getProfiles, clickHandler, getAppearance, e);\n" +
                "\n" +
                "        function getAppearance() {\n" +
                "            $(\"#scrolling-profiles input.search-input\").focus();\n" +
                "        }\n" +
                "\n" +
                "        function getProfiles() {\n" +
                "            var params = {\n" +
                "                id: $('#Employee_Id').val(),\n" +
                "                isNew: $('#IsNew').val()\n" +
                "            };\n" +
                "\n" +
                "            $.post('/Admin/GroupsTreeData/GetScrollProfilesAvailibleForCurrentSystemUser', params, function(data) {\n" +
                "                var profileNames = [];\n" +
                "                $('#profiles-view .tag-text').each(function() {\n" +
                "                    profileNames.push($(this).text());\n" +
                "                });\n" +
                "\n" +
                "                if (profileNames.length > 0) {\n" +
                "                    for (var i = 0; i < data.length; i++) {\n" +
                "                        for (var j = 0; j < profileNames.length; j++) {\n" +
                "                            if (profileNames[j] === data[i].name) {\n" +
                "                                data[i].selected = true;\n" +
                "                                break;\n" +
                "                            }\n" +
                "                        }\n" +
                "                    }\n" +
                "                }\n" +
                "\n" +
                "                var scrollingProfiles = $(\"#scrolling-profiles\")[0];\n" +
                "                scrollingProfiles.items = data;\n" +
                "            });\n" +
                "        }\n" +
                "\n" +
                "        function clickHandler() {\n" +
                "            var selected = $('#scrolling-profiles')[0].selected;\n" +
                "            renderTags('#profiles-view', selected, true);\n" +
                "            return true;\n" +
                "        }\n" +
                "    }\n" +
                "\n" +
                "    function restoreContentDialog(editDialog, content) {\n" +
                "        $('.not-main-tab').hide();\n" +
                "        $('.main-tab').show();\n" +
                "        editDialog.height(content.oldHeight);\n" +
                "        editDialog.css('overflow', 'hidden');\n" +
                "        content.bottomPane.show();\n" +
                "        changeWindowHeader(true, content.mainHeader);\n" +
                "        $(content.element).focus();\n" +
                "    }\n" +
                "\n" +
                "    function openDialogWindow(tabSelector, loadFunc, clickHandler, appearanceFunc, el) {\n" +
                "        loadFunc();\n" +
                "        var currentElement = $(el);\n" +
                "        var editDialog = $(editDialogSelector);\n" +
                "        var restoreContent = {\n" +
                "            oldHeight: editDialog.height(),\n" +
                "            bottomPane: editDialog.parent().children('.calvanex-dialog-buttonpane'),\n" +
                "            bottomPaneHeight: editDialog.parent().children('.calvanex-dialog-buttonpane').outerHeight(),\n" +
                "            mainHeader: $('#calvanex-dialog-title-edit-dialog').text(),\n" +
                "            element: currentElement\n" +
                "        }\n" +
                "\n" +
                "        restoreContent.bottomPane.hide();\n" +
                "        editDialog.height(restoreContent.oldHeight + restoreContent.bottomPaneHeight);\n" +
                "        $('.main-tab').hide();\n" +
                "        $(tabSelector).show();\n" +
                "        if (appearanceFunc)\n" +
                "            appearanceFunc();\n" +
                "        changeWindowHeader(false, restoreContent.mainHeader);\n" +
                "        $(tabSelector + ' button').removeClass('d-none');\n" +
                "        $(tabSelector + ' button.cancel-button, ' + tabSelector + ' button.confirm-button').off('click');\n" +
                "\n" +
                "        $(tabSelector + ' button.cancel-button, #calvanex-dialog-title-edit-dialog, #calvanex-dialog-title-edit-dialog + a.calvanex-dialog-titlebar-close').on('click', function (event) {\n" +
                "            event.preventDefault();\n" +
                "            restoreContentDialog(editDialog, restoreContent);\n" +
                "        });\n" +
                "\n" +
                "        $(document).off(\"keydown.olimpdialog-overlay\").on('keydown.olimpdialog-overlay', function (event) {\n" +
                "            if (event.keyCode === $.ui.keyCode.ESCAPE) {\n" +
                "                event.preventDefault();\n" +
                "                restoreContentDialog(editDialog, restoreContent);\n" +
                "                $(document).off(\"keydown.olimpdialog-overlay\").on(\"keydown.olimpdialog-overlay\", function (event) {\n" +
                "                    if (!event.isDefaultPrevented() && event.keyCode &&\n" +
                "                        event.keyCode === $.ui.keyCode.ESCAPE) {\n" +
                "                        $(editDialogSelector).olimpdialog('close');\n" +
                "                        event.preventDefault();\n" +
                "                    }\n" +
                "                });\n" +
                "            }\n" +
                "        });\n" +
                "\n" +
                "        $(tabSelector + ' button.confirm-button').on('click', function (event) {\n" +
                "            event.preventDefault();\n" +
                "            if (clickHandler()) {\n" +
                "                restoreContentDialog(editDialog, restoreContent);\n" +
                "            }\n" +
                "        });\n" +
                "    }\n" +
                "\n" +
                "    function changeWindowHeader(isMainTab, mainHeader) {\n" +
                "        var selector = $('#calvanex-dialog-title-edit-dialog');\n" +
                "        var newHeader;\n" +
                "        var content = $(selector);\n" +
                "        content.empty();\n" +
                "        if (isMainTab) {\n" +
                "            newHeader = $('<span>' + mainHeader + '</span>');\n" +
                "            content.append(newHeader);\n" +
                "            $('#calvanex-dialog-title-edit-dialog').css('margin-left', '0px');\n" +
                "        }\n" +
                "        else {\n" +
                "            var svgIcon = $('<i class=\"arrow-icon\"></i>');\n" +
                "            content.append(svgIcon);\n" +
                "            newHeader = $('<span class=\"back-header\">' + $.i18n.t('Return') + '</span>');\n" +
                "            content.append(newHeader);\n" +
                "            $('#calvanex-dialog-title-edit-dialog').css('display', 'flex');\n" +
                "            $('#calvanex-dialog-title-edit-dialog').css('margin-left', '-10px');\n" +
                "        }\n" +
                "    }\n" +
                "\n" +
                "    function toggleHistoryBlock(event) {\n" +
                "        var domEl = $(event.target);\n" +
                "        var historyBlock = domEl.parent().find('.change-history-block');\n" +
                "        historyBlock.toggle();\n" +
                "    }\n" +
                "\n" +
                "    function togglePersonalDataConfirmationBlock(event) {\n" +
                "        var domEl = $(event.target);\n" +
                "        var historyBlock = domEl.parent().find('.personal-data-confirmation-block');\n" +
                "        historyBlock.toggle();\n" +
                "    }\n" +
                "\n" +
                "    function OffValidateErrorTab(fieldName) {\n" +
                "        fieldsWithValidateError = $.grep(fieldsWithValidateError, function (el) {\n" +
                "            return el != fieldName;\n" +
                "        });\n" +
                "        var employeeDataTab = false;\n" +
                "        var companyTab = false;\n" +
                "        var studyTab = false;\n" +
                "\n" +
                "        $.each(fieldsWithValidateError, function (i, el) {\n" +
                "            employeeDataTab = el != 'Group' && el != 'Appointment' && el != 'Number' && el != 'CompanyName' && el != 'StudyFlows' && el != 'PlacementName' || employeeDataTab;\n" +
                "            companyTab = el == 'Group' || el == 'Appointment' || el == 'Number' || el == 'CompanyName' || el == 'PlacementName' || companyTab;\n" +
                "            studyTab = el == 'StudyFlows' || studyTab;\n" +
                "        });\n" +
                "\n" +
                "        if (!employeeDataTab) {\n" +
                "            $('li[data-index=0]').removeClass('no-valide');\n" +
                "            $('li[data-index=0]').removeClass('has-no-valide-fileds');\n" +
                "        }\n" +
                "            \n" +
                "        if (!companyTab) {\n" +
                "            $('li[data-index=1]').removeClass('no-valide');\n" +
                "            $('li[data-index=1]').removeClass('has-no-valide-fileds');\n" +
                "        }\n" +
                "            \n" +
                "\n" +
                "        if (!studyTab)\n" +
                "            $('li[data-index=2]').removeClass('no-valide');\n" +
                "    }\n" +
                "\n" +
                "    function confirmResetPersonalDataConfirmation() {\n" +
                "        showResettingPersonalDialogInfo();\n" +
                "    }\n" +
                "\n" +
                "    function resetPersonalDataConfirmation() {\n" +
                "        $.post('/Admin/Employee/ResetPersonalDataConfirmation', { employeeId: $('#Employee_Id').val() },\n" +
                "            function (result) {\n" +
                "                if (result.success) {\n" +
                "                    var formData = ko.dataFor($(\"#employee-edit-form\")[0]);\n" +
                "                    formData.DateOfConfirmPersonalData('');\n" +
                "\n" +
                "                    $('#title-personal-data-confirmation').remove();\n" +
                "                    $('#employees-table').data('viewModel').reload();\n" +
                "                }\n" +
                "            });\n" +
                "    }\n" +
                "\n" +
                "    function showResettingPersonalDialogInfo() {\n" +
                "        var dialog = $('#confirm-dialog');\n" +
                "        dialog.olimpdialog({\n" +
                "            title: '");
            // The reset flow: the lock icon opens this modal. Its Yes button calls
            // resetPersonalDataConfirmation, which posts the employee id. On success, it empties
            // DateOfConfirmPersonalData, which re-enables the locked fields through their
            // bindings, removes the confirmation header and reloads the employees table.
            output.Write(EmployeeResources.ResettingPersonalData);
            // The dialog's buttons are given as an object whose keys are the localized labels, so
            // the Yes and No texts written here become the button captions.
            output.Write(
                " ',\n" +
                "            autoOpen: false,\n" +
                "            alternativeViewWithImage: true,\n" +
                "            alternativeView: true,\n" +
                "            draggable: false,\n" +
                "            resizable: false,\n" +
                "            modal: true,\n" +
                "            width: 650,\n" +
                "            minHeight: 310,\n" +
                "            buttons: {\n" +
                "                '");
            output.Write(EmployeeResources.Yes);
            // Yes starts the reset request and closes the dialog immediately, without waiting for
            // the response.
            output.Write(
                "': function () {\n" +
                "                    resetPersonalDataConfirmation();\n" +
                "                    $(this).olimpdialog('close');\n" +
                "                },\n" +
                "                '");
            // No only closes the dialog, leaving the confirmation in place.
            output.Write(EmployeeResources.No);
            // At DOM ready, IMask attaches date masks to both date inputs. Birthday is bounded
            // from 1 January 1920 to the current date, and lazy false shows the placeholder from
            // the start. The tooltip helpers show the span after an input only when that input has
            // a value. fieldsWithValidateError is declared last but is assigned when the script
            // runs, before any submit response or OffValidateErrorTab call can use it.
            output.Write(
                "': function () {\n" +
                "                    $(this).olimpdialog('close');\n" +
                "                }\n" +
                "            }\n" +
                "        });\n" +
                "        dialog.olimpdialog('open');\n" +
                "    }\n" +
                "\n" +
                "    function showErrorInSelectWindow(inputElement, message, container) {\n" +
                "        $.Calvanex.InputValidationError(\n" +
                "            {\n" +
                "                inputElement: inputElement,\n" +
                "                message: message,\n" +
                "                classForInputElement: classForInputBorderValidationError,\n" +
                "                classForLabelInputElement: classForLabelValidationError,\n" +
                "                container: container\n" +
                "            }\n" +
                "        );\n" +
                "    }\n" +
                "\n" +
                "    function setAbsent(e) {\n" +
                "        e.IsAbsent(!e.IsAbsent());\n" +
                "\n" +
                "        if (!e.IsAbsent())\n" +
                "            e.AbsenceDate('');\n" +
                "    }\n" +
                "\n" +
                "    $(function () {\n" +
                "        IMask(document.getElementById('Employee_Birthday'), {\n" +
                "            mask: Date,\n" +
                "            min: new Date(1920, 0, 1),\n" +
                "            max: new Date(),\n" +
                "            lazy: false\n" +
                "        });\n" +
                "\n" +
                "        IMask(document.getElementById('Employee_AbsenceDate'), {\n" +
                "            mask: Date,\n" +
                "            lazy: false\n" +
                "        });\n" +
                "    })\n" +
                "\n" +
                "    function hideTooltip(element) {\n" +
                "        $(element).next().css({ \"visibility\": \"hidden\" });\n" +
                "    }\n" +
                "\n" +
                "    function showTooltip(element) {\n" +
                "        if($(element).val())\n" +
                "            $(element).next().css({ \"visibility\": \"visible\", \"display\": \"block\" });\n" +
                "    }\n" +
                "\n" +
                "    var fieldsWithValidateError = [];\n" +
                "</script>");
        }
    }
}
