/*
 * Renders the profile edit page as an MVC view user control typed on ProfileViewModel. The
 * constructor records the control's virtual path. FrameworkInitialize then passes the shared
 * string-resource object to the base and installs @__RenderTree as the render delegate, so every
 * byte of output comes from that one method. During rendering, the server supplies only the
 * localized ProfileResources texts, the current UI culture name and two model flags. All other
 * markup is fixed HTML carrying Knockout data-bind attributes and virtual-scroll custom elements,
 * so field values, enabling and checkbox toggling happen in the browser. The three static fields
 * are shared by every instance in the process.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Calvanex.UI.LearningCenter.Helpers;
using ProfileResources = Calvanex.I18N.Calvanex.Profile;

namespace Calvanex.Profile.Views.ManageProfile {

    /// <summary>
    /// Model in the render method is the ProfileViewModel passed by the controller; only its
    /// AllowViewCourses and CreateCompaniesEnabled flags are read, one to decide whether the
    /// courses tab exists and the other to set the companies panel's creation attributes.
    /// </summary>
    public class EditUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Profile.ViewModels.ProfileViewModel> {

        /// <summary>
        /// Static, so one flag serves every instance; the first instance to run the constructor
        /// sets it, and because only true is ever stored, it stays set for all later instances.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Handed to SetStringResourcePointer in FrameworkInitialize with offset 0; this class
        /// never assigns it, so every instance passes the same shared object.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Static backing store for the AutoHandlers override below; a value set through any one
        /// instance is what every other instance then reads.
        /// </summary>
        private static int @__autoHandlers;

        /// <summary>
        /// Runs for every instance, but only the first one changes the static flag; later
        /// constructions just set the path again.
        /// </summary>
        public EditUserControl() {
            // The app-relative path ties this control to its view location in the same form the
            // framework uses for "~/" paths.
            this.AppRelativeVirtualPath = "~/Views/ManageProfile/Edit.ascx";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
        }

        /// <summary>
        /// Overrides the inherited property but stores the value in a static field rather than per
        /// instance; the Obsolete attribute makes any direct use of this property raise a compiler
        /// warning.
        /// </summary>
        [global::System.Obsolete]
        protected override int AutoHandlers {
            get {
                return EditUserControl.@__autoHandlers;
            }
            set {
                EditUserControl.@__autoHandlers = value;
            }
        }

        /// <summary>
        /// Read through Context on every access, so it always reflects the request currently being
        /// rendered rather than a cached application object.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Direct cast rather than "as": if the configured profile for the request is not a
        /// DefaultProfile, reading this property throws InvalidCastException instead of returning
        /// null.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Writes the whole page body in a fixed order: the form opening tag, the tab strip, the
        /// locale script, the settings panel, then one panel each for courses, exam areas,
        /// companies, groups, appointments, additional events and tags. Everything sits inside the
        /// using block, so the form's closing tag comes after the last panel and every input on the
        /// page belongs to this form.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // Posts to the Edit action of the ManageProfile controller; the anonymous object
            // becomes HTML attributes, with @class needed because class is a C# keyword, and
            // autocomplete="off" stops browsers from filling in the profile fields. Disposing the
            // returned form object at the end of the using block writes the closing form tag.
            using (Html.BeginForm("Edit", "ManageProfile", FormMethod.Post, new {
                @class = "profile-form",
                autocomplete = "off"
            }))
            {
                // Each TabItem gets an integer from 0 to 7, a localized title and an icon class;
                // the settings entry is the only one built with true and the only one without a
                // trailing string such as "getCourses" that the other entries carry.
                var tabs = new List<TabItem>() {
                    new TabItem(0, ProfileResources.ProfileSettings, "settings-icon", true)
                };

                // When AllowViewCourses is false, no entry with 1 is added and the later entries
                // keep 2 through 7, so the list holds seven tabs. The courses tab-block below is
                // written either way, so the page then has seven tabs but eight tab-block divs.
                if (Model.AllowViewCourses)
                {
                    tabs.Add(new TabItem(1, ProfileResources.SelectedCourses, "selected-courses-icon", false, "getCourses"));
                }

                // The remaining six tabs are added every time in a fixed order, and their numbers
                // match the order of the tab-block divs written further down.
                tabs.Add(new TabItem(2, ProfileResources.ExamArea, "examareas-icon", false, "getExamAreas"));
                tabs.Add(new TabItem(3, ProfileResources.Organizations, "organizations-icon", false, "getCompanies"));
                tabs.Add(new TabItem(4, ProfileResources.Groups, "groups-icon", false, "getGroups"));
                tabs.Add(new TabItem(5, ProfileResources.Appointments, "appointments-icon", false, "getAppointments"));
                tabs.Add(new TabItem(6, ProfileResources.AdditionalEventsShort, "additional-events-icon", false, "getAdditionalEvents"));
                tabs.Add(new TabItem(7, ProfileResources.Tags, "tags-icon", false, "getTags"));

                // Called after the list is complete and before any panel markup, so the tab strip
                // comes before the content it switches between.
                Html.Tabs(tabs);

                // Publishes the server's UI culture to the page as window.__CURRENT_LOCALE__, then
                // waits for DOMContentLoaded before switching the client localization service to
                // it. That call only happens when both the service object and the locale value are
                // present, so a page without the service still loads. For example, a request
                // running under de-DE produces window.__CURRENT_LOCALE__ = 'de-DE'.
                @__output.Write("<script type=\"text/javascript\">\n    window.__CURRENT_LOCALE__ = '");
                // CurrentUICulture is the culture that resource lookup uses for ProfileResources,
                // so the client-side locale matches the language of the labels rendered on the
                // server. The name goes into a single-quoted script string without escaping.
                @__output.Write(CultureInfo.CurrentUICulture.Name);
                // Opens the settings panel, the only tab-block given the "show" class, so it is
                // the visible one on first load. The name label is governed by editingNameEnabled,
                // while the other restricted fields use editingEnabled, so the name can be locked
                // on its own. Resource texts such as ProfileResources.Name are written as-is with
                // no HTML encoding, so any markup characters in a translation become part of the
                // page.
                @__output.Write("';\n    document.addEventListener('DOMContentLoaded', function () {\n        if (window.calvanexLocalizationService && window.__CURRENT_LOCALE__) {\n            window.calvanexLocalizationService.use(window.__CURRENT_LOCALE__);\n        }\n    });\n</script>\n\n<div class=\"tabs-content\" style=\"z-index: 1000;\">\n    <div class=\"tab-block show\">\n        <div class=\"tab-block__content\">\n            <div class=\"block-flex block-edit\">\n                <div class=\"profile-name item-edit calvanex-input tooltipTrigger\">\n                    <label class=\"title\" for=\"profile-name\" data-bind=\"css: { 'field-disabled': !editingNameEnabled() }\">");
                @__output.Write(ProfileResources.Name);
                // The name input is bound to currentEditProfile().Name; its error div starts
                // hidden and is found by the id profile-name-input-error, so that id must stay
                // unchanged for the client-side error display. Alternative name follows, with no
                // required-field marker.
                @__output.Write("<span class=\"profile-marker-required-field\">*</span></label>\n                    <input type=\"text\"\r\n                           name=\"profile-name\"\r\n                           data-bind=\"value: currentEditProfile().Name, enable: editingNameEnabled\"\r\n                           onmouseleave=\"hideTooltipForEditForm(this)\"\r\n                           onmouseenter=\"showTooltipForEditForm(this)\" />\n                    <span class=\"tooltipBox\"></span>\n                    <div id=\"profile-name-input-error\" class=\"calvanex-validation-error-new-form\" style=\"display: none;\"><span class=\"field-validation-error\"></span></div>\n                </div>\n                <div class=\"profile-alternative-name item-edit calvanex-input tooltipTrigger\">\n                    <label class=\"title\" for=\"profile-alternative-name\" data-bind=\"css: { 'field-disabled': !editingEnabled() }\">");
                @__output.Write(ProfileResources.AlternativeName);
                // Closes the alternative-name field and opens periodicity, which carries the
                // required-field asterisk and is disabled whenever editingEnabled is false.
                @__output.Write("</label>\n                    <input type=\"text\"\r\n                           name=\"profile-alternative-name\" \r\n                           data-bind=\"value: currentEditProfile().AlternativeName, enable: editingEnabled\"\r\n                           onmouseleave=\"hideTooltipForEditForm(this)\"\r\n                           onmouseenter=\"showTooltipForEditForm(this)\" />\n                    <span class=\"tooltipBox\"></span>\n                </div>\n                <div class=\"profile-periodicity item-edit calvanex-input\">\n                    <label class=\"title\" for=\"profile-periodicity\" data-bind=\"css: { 'field-disabled': !editingEnabled() }\">");
                @__output.Write(ProfileResources.Periodicity);
                // Periodicity has its own hidden error div. The responsible-email field after it
                // has no enable binding or field-disabled class, so it stays editable even when
                // editingEnabled is false, and it uses showTooltipMultiLine on mouse enter but
                // hideTooltipForEditForm on mouse leave.
                @__output.Write("<span class=\"profile-marker-required-field\">*</span></label>\n                    <input type=\"text\" name=\"profile-periodicity\" data-bind=\"value: currentEditProfile().Periodicity, enable: editingEnabled\" />\n                    <div id=\"periodicity-input-error\" class=\"calvanex-validation-error-new-form\" style=\"display: none;\"><span class=\"field-validation-error\"></span></div>\n                </div>\n                <div class=\"profile-email item-edit calvanex-input tooltipTrigger\">\n                    <label class=\"title\" for=\"profile-email\">");
                @__output.Write(ProfileResources.ResponsibleEmail);
                // The early-access-in-days field is required and disabled together with the other
                // editingEnabled fields; its error div id exam-early-access-input-error is the
                // target for client-side error display.
                @__output.Write("</label>\n                    <input type=\"text\" \r\n                           name=\"profile-email\" \r\n                           data-bind=\"value: currentEditProfile().ResponsibleEmail\"\r\n                           onmouseleave=\"hideTooltipForEditForm(this)\"\r\n                           onmouseenter=\"showTooltipMultiLine(this)\" />\n                    <span class=\"tooltipBox\"></span>\n                    <div id=\"responsible-email-input-error\" class=\"calvanex-validation-error-new-form\" style=\"display: none;\"><span class=\"field-validation-error\"></span></div>\n                </div>\n                <div class=\"profile-exam-early-access item-edit calvanex-input\">\n                    <label class=\"title\" for=\"profile-exam-early-access\" data-bind=\"css: { 'field-disabled': !editingEnabled() }\">");
                @__output.Write(ProfileResources.ExamEarlyAccessInDays);
                // The limit-failed-passes label is followed by an info icon whose hover content
                // comes from a separate resource string.
                @__output.Write("<span class=\"profile-marker-required-field\">*</span></label>\n                    <input type=\"text\" name=\"profile-exam-early-access\" data-bind=\"value: currentEditProfile().ExamEarlyAccessInDays, enable: editingEnabled\" />\n                    <div id=\"exam-early-access-input-error\" class=\"calvanex-validation-error-new-form\" style=\"display: none;\"><span class=\"field-validation-error\"></span></div>\n                </div>\n                <div class=\"limit-failed-passes item-edit calvanex-input\">\n                    <div class=\"d-inline-flex\">\n                        <label class=\"title\" for=\"profile-limit-failed-passes\" data-bind=\"css: { 'field-disabled': !editingEnabled() }\">");
                @__output.Write(ProfileResources.LimitFailedPasses);
                // The inline right: -97px offset positions this tooltip's content; the
                // days-to-reopen tooltip below uses -130px, so the two offsets are tuned
                // separately.
                @__output.Write("<span class=\"profile-marker-required-field\">*</span></label>\n                        <div calvanexTooltip class=\"col\">\n                            <table>\n                                <tr>\n                                    <td>\n\t\t\t                            <div class=\"more-info\">\n\t\t\t\t                            <div class=\"more-info-icon\"></div>\n\t\t\t\t                            <span class=\"more-info-content more-info-content-position\" style=\"right: -97px;\">");
                @__output.Write(ProfileResources.LimitFailedPassesTooltip);
                // The limit-failed-passes input is bound to
                // currentEditProfile().LimitFailedPasses. Days to reopen then repeats the same
                // label, tooltip, input and error-div layout.
                @__output.Write("</span>\n\t\t\t                            </div>\n                                    </td>\n                                </tr>\n                            </table>\n\t\t\t            </div>\n                    </div>\n                    <input type=\"text\" name=\"profile-limit-failed-passes\" data-bind=\"value: currentEditProfile().LimitFailedPasses, enable: editingEnabled\" />\n                    <div id=\"limit-failed-passes-input-error\" class=\"calvanex-validation-error-new-form\" style=\"display: none;\"><span class=\"field-validation-error\"></span></div>\n                </div>\n                <div class=\"days-to-reopen item-edit calvanex-input\">\n                    <div class=\"d-inline-flex\">\n                        <label class=\"title\" for=\"profile-days-to-reopen\" data-bind=\"css: { 'field-disabled': !editingEnabled() }\">");
                @__output.Write(ProfileResources.DaysToReopen);
                // Days to reopen reuses the more-info tooltip layout; only the right offset and
                // the resource text differ from the limit-failed-passes block.
                @__output.Write("<span class=\"profile-marker-required-field\">*</span></label>\n                        <div calvanexTooltip class=\"col\">\n                            <table>\n                                <tr>\n                                    <td>\n\t\t\t                            <div class=\"more-info\">\n\t\t\t\t                            <div class=\"more-info-icon\"></div>\n\t\t\t\t                            <span class=\"more-info-content more-info-content-position\" style=\"right: -130px;\">");
                @__output.Write(ProfileResources.DaysToReopenTooltip);
                // Learning duration in hours has no asterisk and no enable binding, so it stays
                // editable regardless of editingEnabled. The exam script input that follows is the
                // first one with an explicit id, which its tooltip functions receive together with
                // the tooltip span's id.
                @__output.Write("</span>\n\t\t\t                            </div>\n                                    </td>\n                                </tr>\n                            </table>\n\t\t\t            </div>\n                    </div>\n                    <input type=\"text\" name=\"profile-days-to-reopen\" data-bind=\"value: currentEditProfile().DaysToReopen, enable: editingEnabled\" />\n                    <div id=\"days-to-reopen-input-error\" class=\"calvanex-validation-error-new-form\" style=\"display: none;\"><span class=\"field-validation-error\"></span></div>\n                </div>\n                <div class=\"learning-duration-in-hours item-edit calvanex-input\">\n                    <label class=\"title\" for=\"profile-learning-duration-in-hours\">");
                @__output.Write(ProfileResources.LearningDurationInHours);
                // Opens the exam script field, whose ui-autocomplete-input class and id
                // exam-setting-name set it apart from the plain text inputs above.
                @__output.Write("</label>\n                    <input type=\"text\" name=\"profile-learning-duration-in-hours\" data-bind=\"value: currentEditProfile().LearningDurationInHours\" />\n                    <div id=\"learning-duration-input-error\" class=\"calvanex-validation-error-new-form\" style=\"display: none;\"><span class=\"field-validation-error\"></span></div>\n                </div>\n                <div class=\"exam-settings calvanex-input tooltipTrigger\">\n                    <label class=\"title\" for=\"exam-setting-name\">");
                @__output.Write(ProfileResources.ExamScript);
                // The final-test block pairs a hidden input for FinalTestId with a visible
                // autocomplete input for FinalTestName; both, and the label's disabled style,
                // follow finalTestsAvailable(), so the id and name are enabled and disabled
                // together.
                @__output.Write("</label>\n                    <input type=\"text\" \r\n                           id=\"exam-setting-name\" \r\n                           class=\"ui-autocomplete-input\"\r\n                           name=\"exam-setting-name\"\r\n                           data-bind = \"value: currentEditProfile().ExamSettings\"\r\n                           onmouseleave=\"hideTooltipForEditForm(this, 'exam-setting-name-tooltip')\"\r\n                           onmouseenter=\"showTooltipForEditForm(this, 'exam-setting-name-tooltip')\" />\n                    <span id=\"exam-setting-name-tooltip\" class=\"tooltipBox\"></span>\n                </div>\n                <div id=\"final-test-container\">\n                    <div class=\"exam-settings\">\n                        <label class=\"title\" for=\"final-test-id\" data-bind=\"css: { 'field-disabled': !finalTestsAvailable() }\">");
                @__output.Write(ProfileResources.FinalTest);
                // Checkboxes are <i> elements, not inputs: a click flips the bound observable, and
                // the css binding picks the enabled or disabled icon class. For the preliminary
                // exam, the blue clickable icon renders only while viewModel.editingEnabled is
                // true; otherwise a grey icon with no click handler shows the value read-only.
                @__output.Write("</label>\n                        <input hidden type=\"text\" id=\"final-test-id\" name=\"final-test-id\" data-bind=\"value: currentEditProfile().FinalTestId, enable: finalTestsAvailable()\"/>\n                        <input type=\"text\" id=\"final-test\" class=\"ui-autocomplete-input\" name=\"final-test\"  data-bind=\"value: currentEditProfile().FinalTestName, enable: finalTestsAvailable()\"/>\n                    </div>\n                </div>\n            </div>        \n            <div class=\"block-flex block-checkboxes\">\n                <div class=\"block-field preliminary-exam\">\n                    <!-- ko if: viewModel.editingEnabled -->\n                        <i data-bind=\"click: function () { currentEditProfile().IsPreliminaryExamRequired(!currentEditProfile().IsPreliminaryExamRequired()) },\r\n                                        css: currentEditProfile().IsPreliminaryExamRequired() == true\r\n                                            ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue'\"></i>\n                    <!-- /ko  -->\n                    <!-- ko ifnot: viewModel.editingEnabled -->\n                        <i data-bind=\"css: currentEditProfile().IsPreliminaryExamRequired() == true\r\n                                            ? 'checkbox-enabled-grey' : 'checkbox-disabled-grey'\"></i>\n                    <!-- /ko  -->\n                    <div class=\"text\">");
                @__output.Write(ProfileResources.IsPreliminaryExamRequired);
                // The global flag is gated by viewModel.isDefaultNode instead of editingEnabled,
                // so it can be editable while the other restricted fields are locked, or locked
                // while they are editable.
                @__output.Write("</div>\n                </div>\n                <div class=\"block-field global\">\n                    <!-- ko if: viewModel.isDefaultNode -->\n                        <i data-bind=\"click: function () { currentEditProfile().IsGlobal(!currentEditProfile().IsGlobal()) },\r\n                                        css: currentEditProfile().IsGlobal() == true\r\n                                            ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue'\"></i>\n                    <!-- /ko  -->\n                    <!-- ko ifnot: viewModel.isDefaultNode -->\n                        <i data-bind=\"css: currentEditProfile().IsGlobal() == true\r\n                                            ? 'checkbox-enabled-grey' : 'checkbox-disabled-grey'\"></i>\n                    <!-- /ko  -->\n                    <div class=\"text\">");
                @__output.Write(ProfileResources.IsGlobal);
                // Activation code required has no Knockout if/ifnot wrapper, so it is always
                // clickable whatever the editing state; the checkboxes up to and including
                // allow-close-with-unsatisfactory-results follow the same unconditional pattern,
                // except auto-fill areas.
                @__output.Write("</div>\n                </div>\n                <div class=\"block-field activation-code-required\">\n                    <i data-bind=\"click: function () { currentEditProfile().IsActivationCodeRequired(!currentEditProfile().IsActivationCodeRequired()) },\r\n                                    css: currentEditProfile().IsActivationCodeRequired() == true\r\n                                        ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue'\"></i>\n                    <div class=\"text\">");
                @__output.Write(ProfileResources.IsActivationCodeRequired);
                // Preparation exam tests access toggles PreparationExamTestsAccess with the same
                // unconditional click-and-css pattern.
                @__output.Write("</div>\n                </div>\n                <div class=\"block-field preparation-exam-tests-access\">\n                    <i data-bind=\"click: function () { currentEditProfile().PreparationExamTestsAccess(!currentEditProfile().PreparationExamTestsAccess()) },\r\n                                    css: currentEditProfile().PreparationExamTestsAccess() == true\r\n                                        ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue'\"></i>\n                    <div class=\"text\">");
                @__output.Write(ProfileResources.PreparationExamTestsAccess);
                // Allow sync toggles currentEditProfile().AllowSync and is clickable in every
                // editing state.
                @__output.Write("</div>\n                </div>\n                <div class=\"block-field allow-sync\">\n                    <i data-bind=\"click: function () { currentEditProfile().AllowSync(!currentEditProfile().AllowSync()) },\r\n                                    css: currentEditProfile().AllowSync() == true\r\n                                        ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue'\"></i>\n                    <div class=\"text\">");
                @__output.Write(ProfileResources.AllowSync);
                // The limit-access-on-schedule checkbox toggles
                // CanConfirmePreparationOnlyAfterEarlyAccess; the observable name is kept exactly
                // as the client view model spells it.
                @__output.Write("</div>\n                </div>\n                <div class=\"block-field limit-access-on-schedule\">\n                    <i data-bind=\"click: function () { currentEditProfile().CanConfirmePreparationOnlyAfterEarlyAccess(!currentEditProfile().CanConfirmePreparationOnlyAfterEarlyAccess()) },\r\n                                    css: currentEditProfile().CanConfirmePreparationOnlyAfterEarlyAccess() == true\r\n                                        ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue'\"></i>\n                    <div class=\"text\">");
                @__output.Write(ProfileResources.CanConfirmePreparationOnlyAfterEarlyAccess);
                // Auto-fill areas is gated by editingEnabled like the preliminary exam. Its click
                // handler first flips AreaAutoFill and then calls viewModel.fillAreaAutoFill(), so
                // the fill routine always sees the new value; for example, a click on an unchecked
                // box sets it to true before the fill runs.
                @__output.Write("</div>\n                </div>\n                <div class=\"block-field auto-fill-areas\">\n                    <!-- ko if: viewModel.editingEnabled -->\n                        <i data-bind=\"click: function () { \r\n                                        currentEditProfile().AreaAutoFill(!currentEditProfile().AreaAutoFill());\r\n                                        viewModel.fillAreaAutoFill()\r\n                                    },\r\n                                        css: currentEditProfile().AreaAutoFill() == true\r\n                                            ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue'\"></i>\n                    <!-- /ko  -->\n                    <!-- ko ifnot: viewModel.editingEnabled -->\n                        <i data-bind=\"css: currentEditProfile().AreaAutoFill() == true\r\n                                            ? 'checkbox-enabled-grey' : 'checkbox-disabled-grey'\"></i>\n                    <!-- /ko  -->\n                    <div class=\"text\">");
                @__output.Write(ProfileResources.AutoFillAreas);
                // Exclude from email notifications toggles ExcludeFromEmailNotifications and is
                // clickable in every editing state.
                @__output.Write("</div>\n                </div>\n                <div class=\"block-field exclude-from-email-notifications\">\n                    <i data-bind=\"click: function () { currentEditProfile().ExcludeFromEmailNotifications(!currentEditProfile().ExcludeFromEmailNotifications()) },\r\n                                    css: currentEditProfile().ExcludeFromEmailNotifications() == true\r\n                                        ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue'\"></i>\n                    <div class=\"text\">");
                @__output.Write(ProfileResources.ExcludeFromEmailNotifications);
                // The no-date-show-checkbox block toggles PrepareIsAlwaysAvailable with the
                // unconditional pattern.
                @__output.Write("</div>\n                </div>\n                 <div class=\"block-field no-date-show-checkbox\">\n                    <i data-bind=\"click: function () { currentEditProfile().PrepareIsAlwaysAvailable(!currentEditProfile().PrepareIsAlwaysAvailable()) },\r\n                                    css: currentEditProfile().PrepareIsAlwaysAvailable() == true\r\n                                        ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue'\"></i>\n                    <div class=\"text\">");
                @__output.Write(ProfileResources.PrepareIsAlwaysAvailable);
                // Save to protocols toggles IsSaveToProtocol and is clickable in every editing
                // state.
                @__output.Write("</div>\n                </div>\n                <div class=\"block-field save-to-protocols\">\n                    <i data-bind=\"click: function () { currentEditProfile().IsSaveToProtocol(!currentEditProfile().IsSaveToProtocol()) },\r\n                                    css: currentEditProfile().IsSaveToProtocol() == true\r\n                                        ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue'\"></i>\n                    <div class=\"text\">");
                @__output.Write(ProfileResources.IsSaveToProtocol);
                // Allow closing with unsatisfactory results toggles
                // AllowCloseWithUnsatisfactoryResults and is the last checkbox that is always
                // present.
                @__output.Write("</div>\n                </div>\n                <div class=\"block-field allow-close-with-unsatisfactory-results\">\n                    <i data-bind=\"click: function () { currentEditProfile().AllowCloseWithUnsatisfactoryResults(!currentEditProfile().AllowCloseWithUnsatisfactoryResults()) },\r\n                                    css: currentEditProfile().AllowCloseWithUnsatisfactoryResults() == true\r\n                                        ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue'\"></i>\n                    <div class=\"text\">");
                @__output.Write(ProfileResources.AllowCloseWithUnsatisfactoryResults);
                // The proctoring checkbox sits inside a Knockout if on viewModel.allowProctoring,
                // so when that is false its markup is removed from the page entirely rather than
                // shown greyed out.
                @__output.Write("</div>\n                </div>\n                <!-- ko if: viewModel.allowProctoring -->\n                <div class=\"block-field allow-proctoring\">\n                    <i data-bind=\"click: function () { currentEditProfile().FinishProfilesAfterProctoringResultReceived(!currentEditProfile().FinishProfilesAfterProctoringResultReceived()) },\r\n                                        css: currentEditProfile().FinishProfilesAfterProctoringResultReceived() == true\r\n                                            ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue'\"></i>\n                    <div class=\"text\">");
                @__output.Write(ProfileResources.FinishProfilesAfterProctoringResultReceived);
                // Closes the settings panel and writes the list panels in the same order as tab
                // numbers 1 to 7. Courses uses its own calvanex-courses-virtual-scroll element,
                // and exam areas turns off levels and both disabled-selection options. Every panel
                // passes scroll-top-offset 80, and each id (scrolling-courses, scrolling-examareas
                // and so on) is how the page finds its panel.
                @__output.Write("</div>\n                </div>\n                <!-- /ko  -->\n            </div>\n        </div>\n    </div>\n    \n    <div class=\"tab-block\">\n        <!-- Angular Virtual Scroll -->\n        <div id=\"scrolling-courses-container\" class=\"angular-virtual-scroll-wrapper\">\n            <calvanex-courses-virtual-scroll\r\n                id=\"scrolling-courses\"\r\n                scroll-top-offset=\"80\">\n            </calvanex-courses-virtual-scroll>\n        </div>\n    </div>\n    \n    <div class=\"tab-block\">\n        <!-- Angular Virtual Scroll -->\n        <div id=\"scrolling-examareas-container\" class=\"angular-virtual-scroll-wrapper\">\n            <calvanex-virtual-scroll\r\n                id=\"scrolling-examareas\"\r\n                use-levels=\"false\"\r\n                with-disabled-selection=\"false\"\r\n                with-disabled-selection-style=\"false\"\r\n                scroll-top-offset=\"80\">\n            </calvanex-virtual-scroll>\n        </div>\n    </div>\n    \n    <div class=\"tab-block\">\n        <!-- Angular Virtual Scroll -->\n        <div id=\"scrolling-companies-container\" class=\"angular-virtual-scroll-wrapper\">\n            <calvanex-virtual-scroll\r\n                id=\"scrolling-companies\"\r\n                creation-mode=");
                // The creation-mode value is written without surrounding quotes, while
                // external-create below is quoted; for example, CreateCompaniesEnabled true gives
                // creation-mode=true and external-create="true".
                @__output.Write(Model.CreateCompaniesEnabled ? "true" : "false");
                @__output.Write("\r\n                external-create=\"");
                // Both company attributes come from the same flag, so creation and external
                // creation are always switched on or off together.
                @__output.Write(Model.CreateCompaniesEnabled ? "true" : "false");
                // Groups and appointments get no creation attributes. Additional events and tags
                // hard-code creation-mode and external-create to "true" regardless of the model,
                // unlike companies. The final closing div ends tabs-content, after which the using
                // block closes the form.
                @__output.Write("\"\r\n                use-levels=\"false\"\r\n                scroll-top-offset=\"80\">\n            </calvanex-virtual-scroll>\n        </div>\n    </div>\n    \n    <div class=\"tab-block\">\n        <!-- Angular Virtual Scroll -->\n        <div id=\"scrolling-groups-container\" class=\"angular-virtual-scroll-wrapper\">\n            <calvanex-virtual-scroll\r\n                id=\"scrolling-groups\"\r\n                scroll-top-offset=\"80\">\n            </calvanex-virtual-scroll>\n        </div>\n    </div>\n    \n    <div class=\"tab-block\">\n        <!-- Angular Virtual Scroll -->\n        <div id=\"scrolling-appointments-container\" class=\"angular-virtual-scroll-wrapper\">\n            <calvanex-virtual-scroll\r\n                id=\"scrolling-appointments\"\r\n                with-disabled-selection=\"false\"\r\n                with-disabled-selection-style=\"false\"\r\n                scroll-top-offset=\"80\">\n            </calvanex-virtual-scroll>\n        </div>\n    </div>\n    \n    <div class=\"tab-block\">\n        <!-- Angular Virtual Scroll -->\n        <div id=\"scrolling-additional-events-container\" class=\"angular-virtual-scroll-wrapper\">\n            <calvanex-virtual-scroll\r\n                id=\"scrolling-additional-events\"\r\n                creation-mode=\"true\"\r\n                external-create=\"true\"\r\n                use-levels=\"false\"\r\n                scroll-top-offset=\"80\">\n            </calvanex-virtual-scroll>\n        </div>\n    </div>\n    \n    <div class=\"tab-block\">\n        <!-- Angular Virtual Scroll -->\n        <div id=\"scrolling-tags-container\" class=\"angular-virtual-scroll-wrapper\">\n            <calvanex-virtual-scroll\r\n                id=\"scrolling-tags\"\r\n                creation-mode=\"true\"\r\n                external-create=\"true\"\r\n                use-levels=\"false\"\r\n                scroll-top-offset=\"80\">\n            </calvanex-virtual-scroll>\n        </div>\n    </div>\n</div>\n\n");
            }
        }

        private void @__BuildControlTree(EditUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }

        /// <summary>
        /// The base initialization runs first, then the string-resource pointer is set, and only
        /// then is the render delegate installed.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points the control at the shared static resource object with offset 0; the same
            // object and offset are used for every instance.
            this.SetStringResourcePointer(EditUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
