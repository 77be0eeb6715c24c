/*
 * Renders the competition settings form as HTML plus an inline script, for a view model that
 * carries the saved configuration and the lists the form offers. The server side writes labels,
 * inputs and validation placeholders, then writes the script with model values embedded as
 * JavaScript literals. In the browser, a knockout view model built from those literals drives
 * which rows and buttons show, based on the selected competition type. The script saves settings,
 * starts and stops the competition, polls its status, and posts to the actions resolved through
 * Url.Action. The control's constructor and FrameworkInitialize must run before rendering, because
 * FrameworkInitialize attaches __RenderTree as the render method.
 */
#pragma warning disable 1591

namespace Calvanex.Competition.Views.CompetitionSettings {
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    
    /// <summary>
    /// A view user control typed to CompetitionSettingsViewModel, so Model, Html and Url inside
    /// __RenderTree all work against that view model.
    /// </summary>
    public class CompetitionSettingsFormUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Competition.ViewModels.CompetitionSettingsViewModel> {
        
        /// <summary>
        /// Static flag shared by every instance of this control; the constructor sets it on the
        /// first construction and leaves it set afterwards.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Static handle passed to SetStringResourcePointer in FrameworkInitialize; nothing in this
        /// class assigns it, so it keeps its default value.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Static backing value for AutoHandlers, shared across all instances rather than held per
        /// control.
        /// </summary>
        private static int @__autoHandlers;

        /// <summary>
        /// Sets the virtual path of the markup file this control stands for, so path-relative
        /// resolution works from that location.
        /// </summary>
        public CompetitionSettingsFormUserControl() {
            this.AppRelativeVirtualPath = "~/Views/CompetitionSettings/CompetitionSettingsForm.ascx";
            // Only the first instance flips the static flag; later instances skip this block.
            if ((@__initialized == false)) {
                @__initialized = true;
            }
        }
        
        /// <summary>
        /// Reads and writes the static __autoHandlers field, so a value set through one instance is
        /// seen by every other instance.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Shortcut to the HttpApplication of the current request, read through Context on each
        /// access.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Hides the inherited Profile and casts Context.Profile to DefaultProfile; the cast throws
        /// if the current profile is of another type.
        /// </summary>
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the whole output in one pass: static markup and server values go to __output in
        /// document order, so moving a Write call moves its text in the page.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("<h1>");
            // Localized heading text is written as is, with no HTML encoding.
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.CompetitionSettingsHeader);
            __output.Write("</h1>\n<div id=\"competitionFormTable\">\n    <div class='block'>\n        <table class=\"form-table\">\n            <tr class=\"first\">\n                <th>");
            // The tr class "first" here and class "last" on later rows only mark position for
            // styling; visibility of rows comes from their data-bind attributes.
            __output.Write(Html.LabelFor(m => m.Config.Type));
            __output.Write("</th>\n                <td>\n                    ");
            // The select is bound to the knockout "type" observable; isCommonCompettition,
            // isSyncAnswer and isExam all read it, so changing the selection shows and hides rows
            // and buttons.
            __output.Write(Html.DropDownListFor(x => x.Config.Type, Model.CompetitionTypes, new { data_bind = "value: type" }));
            // The group row is shown only for the exam type; validateForm checks the group only in
            // that case as well.
            __output.Write("\n                </td>\n            </tr>\n            <tr data-bind=\"visible: isExam\">\n                <th>");
            __output.Write(Html.LabelFor(m => m.Config.GroupId));
            // The empty div with id group-combo-box-validation is where validateForm writes the
            // group error and where the group combobox source clears it.
            __output.Write("</th>\n                <td>\n                    <div id=\"group-combo-box-validation\" class=\"calvanex-validation-error\"></div>\n                    <div>\n                         ");
            // The explicit id "group-id" replaces the default one; the script finds the group
            // combobox, its text box and its value by this id.
            __output.Write(Html.TextBoxFor(m => m.Config.GroupId, new { id = "group-id", data_bind = "value: groupId" }));
            __output.Write("\n                    </div>\n                </td>\n            </tr>\n            <tr>\n                <th>");
            __output.Write(Html.LabelFor(m=>m.Config.MaterialGuid));
            // The empty div with id combo-box-validation receives the course error written by
            // validateForm and is cleared whenever the material combobox fetches suggestions.
            __output.Write("</th>\n                <td>\n                    <div id=\"combo-box-validation\" class=\"calvanex-validation-error\"></div>\n                    <div>\n                         ");
            // The id "material-id" is what the script uses to attach the material combobox and to
            // read the selected course name and guid.
            __output.Write(Html.TextBoxFor(m => m.Config.MaterialGuid, new { id = "material-id", data_bind = "value: guid" }));
            // Rows carrying the hide-elements class lose that class as soon as any of the three
            // type computeds evaluates; from then on only their visible bindings decide whether
            // they show.
            __output.Write("\n                    </div>\n                </td>\n            </tr>       \n            <tr data-bind=\"visible: isSyncAnswer\" class=\"hide-elements\">\n                <th>");
            __output.Write(Html.LabelFor(m => m.Config.AutoAwake));
            __output.Write("</th>\n                <td class=\"checkbox\">\n                    ");
            // The checkbox expression reads AutoAwake from the top-level model while the label
            // uses Config.AutoAwake; the save handler posts the checkbox state as Config.AutoAwake
            // from the autoAwake observable.
            __output.Write(Html.CheckBoxFor(m => m.AutoAwake, new { data_bind = "checked: autoAwake" }));
            __output.Write("\t\n                </td>\n            </tr>\n            <tr data-bind=\"visible: isSyncAnswer\" class=\"hide-elements\">\n                <th>");
            __output.Write(Html.LabelFor(m => m.Config.PrepareForAnswerTimeout));
            // The server-side validation message is placed inside a div with the same error class
            // the script uses for its own combobox errors.
            __output.Write("</th>\n                <td>\n                    <div class=\"calvanex-validation-error\">");
            __output.Write(Html.ValidationMessageFor(m => m.Config.PrepareForAnswerTimeout));
            __output.Write("</div>\n                    ");
            __output.Write(Html.TextBoxFor(m => m.Config.PrepareForAnswerTimeout, new { data_bind = "value: prepareForAnswerTimeout" }));
            __output.Write("\t\n                </td>\n            </tr>\n            <tr data-bind=\"visible: isSyncAnswer\" class=\"hide-elements\">\n                <th>");
            __output.Write(Html.LabelFor(m => m.Config.AnswerHasBeenGivenTimeout));
            __output.Write("</th>\n                <td>\n                    <div class=\"calvanex-validation-error\">");
            __output.Write(Html.ValidationMessageFor(m => m.Config.AnswerHasBeenGivenTimeout));
            __output.Write("</div>\n                    ");
            __output.Write(Html.TextBoxFor(m => m.Config.AnswerHasBeenGivenTimeout, new { data_bind = "value: answerHasBeenGivenTimeout" }));
            __output.Write("\t\n                </td>\n            </tr>\n            <tr data-bind=\"visible: isSyncAnswer\" class=\"hide-elements\">\n                <th>");
            __output.Write(Html.LabelFor(m => m.Config.AnswerBlinkingTimeout));
            __output.Write("</th>\n                <td>\n                    <div class=\"calvanex-validation-error\">");
            __output.Write(Html.ValidationMessageFor(m => m.Config.AnswerBlinkingTimeout));
            __output.Write("</div>\n                    ");
            __output.Write(Html.TextBoxFor(m => m.Config.AnswerBlinkingTimeout, new { data_bind = "value: answerBlinkingTimeout" }));
            __output.Write("\t\n                </td>\n            </tr>\n            <tr data-bind=\"visible: isSyncAnswer\" class=\"hide-elements\">\n                <th>");
            __output.Write(Html.LabelFor(m => m.Config.AnswerCorrectnessHighlightingTimeout));
            __output.Write("</th>\n                <td>\n                    <div class=\"calvanex-validation-error\">");
            __output.Write(Html.ValidationMessageFor(m => m.Config.AnswerCorrectnessHighlightingTimeout));
            __output.Write("</div>\n                    ");
            __output.Write(Html.TextBoxFor(m => m.Config.AnswerCorrectnessHighlightingTimeout, new { data_bind = "value: answerCorrectnessHighlightingTimeout" }));
            __output.Write("\t\n                </td>\n            </tr>\n            <tr data-bind=\"visible: isSyncAnswer\" class=\"hide-elements\">\n                <th>");
            __output.Write(Html.LabelFor(m => m.Config.NextStepCountdownDuration));
            __output.Write("</th>\n                <td>\n                    <div class=\"calvanex-validation-error\">");
            __output.Write(Html.ValidationMessageFor(m => m.Config.NextStepCountdownDuration));
            __output.Write("</div>\n                    ");
            __output.Write(Html.TextBoxFor(m => m.Config.NextStepCountdownDuration, new { data_bind = "value: nextStepCountdownDuration" }));
            __output.Write("\n                </td>\n            </tr>\n            <tr data-bind=\"visible: isSyncAnswer\" class=\"hide-elements\">\n                <th>");
            __output.Write(Html.LabelFor(m => m.Config.FailedAnswerHasBeenGivenTimeout));
            __output.Write("</th>\n                <td>\n                    <div class=\"calvanex-validation-error\">");
            __output.Write(Html.ValidationMessageFor(m => m.Config.FailedAnswerHasBeenGivenTimeout));
            __output.Write("</div>\n                    ");
            __output.Write(Html.TextBoxFor(m => m.Config.FailedAnswerHasBeenGivenTimeout, new { data_bind = "value: failedAnswerHasBeenGivenTimeout" }));
            // The misspelled observable name isCommonCompettition must match the computed defined
            // in the script, or the binding fails.
            __output.Write("\t\n                </td>\n            </tr>\n            <tr data-bind=\"visible: isCommonCompettition\" class=\"hide-elements\">\n                <th>");
            __output.Write(Html.LabelFor(m => m.Config.Time));
            __output.Write("</th>\n                <td>\n                    <div class=\"calvanex-validation-error\">");
            __output.Write(Html.ValidationMessageFor(m => m.Config.Time));
            __output.Write("</div>\n                    ");
            __output.Write(Html.TextBoxFor(m => m.Config.Time, new { data_bind = "value: time" }));
            __output.Write("\t\n                </td>\n            </tr>\n            <tr data-bind=\"visible: isCommonCompettition\" class=\"hide-elements\">\n                <th>");
            __output.Write(Html.LabelFor(m => m.Config.ShuffleQuestions));
            __output.Write("</th>\n                <td class=\"checkbox\">\n                    ");
            __output.Write(Html.CheckBoxFor(m => m.Config.ShuffleQuestions, new { data_bind = "checked: shuffleQuestions" }));
            __output.Write("\t\n                </td>\n            </tr>\n            <tr data-bind=\"visible: isCommonCompettition\" class=\"hide-elements\">\n                <th>");
            __output.Write(Html.LabelFor(m => m.Config.ShowErrors));
            __output.Write("</th>\n                <td class=\"checkbox\">\n                    ");
            __output.Write(Html.CheckBoxFor(m => m.Config.ShowErrors, new { data_bind = "checked: showErrors" }));
            __output.Write("\t\n                </td>\n            </tr>\n            <tr data-bind=\"visible: isCommonCompettition\" class=\"hide-elements\">\n                <th>");
            __output.Write(Html.LabelFor(m => m.Config.ShowPlace));
            __output.Write("</th>\n                <td class=\"checkbox\">\n                    ");
            __output.Write(Html.CheckBoxFor(m => m.Config.ShowPlace, new { data_bind = "checked: showPlace" }));
            __output.Write("\t\n                </td>\n            </tr>\n            <tr data-bind=\"visible: isCommonCompettition\" class=\"hide-elements\">\n                <th>");
            __output.Write(Html.LabelFor(m => m.Config.ShowChartOnTimeEnd));
            __output.Write("</th>\n                <td class=\"checkbox\">\n                    ");
            __output.Write(Html.CheckBoxFor(m => m.Config.ShowChartOnTimeEnd, new { data_bind = "checked: showChartOnTimeEnd" }));
            __output.Write("\t\n                </td>\n            </tr>\n            <tr data-bind=\"visible: isCommonCompettition\" class=\"hide-elements\">\n                <th>");
            __output.Write(Html.LabelFor(m => m.Config.ShowAxisOnTop));
            __output.Write("</th>\n                <td class=\"checkbox\">\n                    ");
            __output.Write(Html.CheckBoxFor(m => m.Config.ShowAxisOnTop, new { data_bind = "checked: showAxisOnTop" }));
            // This binding calls the computeds with parentheses because it combines two of them in
            // one expression; single-name bindings elsewhere pass the observable itself.
            __output.Write("\t\n                </td>\n            </tr>\n            <tr data-bind=\"visible: isCommonCompettition() || isExam()\" class=\"hide-elements\">\n                <th>");
            __output.Write(Html.LabelFor(m => m.Config.VerticalNames));
            __output.Write("</th>\n                <td class=\"checkbox\">\n                    ");
            __output.Write(Html.CheckBoxFor(m => m.Config.VerticalNames, new { data_bind = "checked: verticalNames" }));
            __output.Write("\t\n                </td>\n            </tr>\n            <tr data-bind=\"visible: isExam\" class=\"last\" >\n                <th>");
            __output.Write(Html.LabelFor(m => m.Config.ShowNumber));
            __output.Write("</th>\n                <td class=\"checkbox\">\n                    ");
            __output.Write(Html.CheckBoxFor(m => m.Config.ShowNumber, new { data_bind = "checked: showNumber" }));
            __output.Write("\t\n                </td>\n            </tr>\n            <tr data-bind=\"visible: isCommonCompettition() || isSyncAnswer()\" class=\"last\" >\n                <th>");
            __output.Write(Html.LabelFor(m => m.Config.ShuffleAnswers));
            __output.Write("</th>\n                <td class=\"checkbox\">\n                    ");
            __output.Write(Html.CheckBoxFor(m => m.Config.ShuffleAnswers, new { data_bind = "checked: shuffleAnswers" }));
            // The table ends here. The save button is disabled while the competition is active,
            // because isButtonDisabled returns active().
            __output.Write("\t\n                </td>\n            </tr>\n        </table>\n    </div>\n\n    <button id=\"saveSettings\" data-bind=\"disable: isButtonDisabled, attr: { class: buttonClass }\" type=\"button\">");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.SaveText);
            // The start button has no static text; testStatusText fills it with the start or
            // finish label, depending on active. The awake button is disabled while autoAwake is
            // checked.
            __output.Write("</button>\n    <button id=\"startTest\" type=\"button\" data-bind=\"disable: isDisabledStartButton, attr: { class: startButtonClass }, text : testStatusText, click : manageCompition\"></button>\n    <button id=\"awake-button\" type=\"button\" data-bind=\"visible: isSyncAnswer, click: awake, disable: autoAwake, attr: {class: awakeButtonClass}\">");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.GoToNextText);
            __output.Write("</button>\n    <button id=\"clearData\" data-bind=\"click: clearData, visible: isCommonCompettition() || isSyncAnswer()\" type=\"button\">");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.ResetResultsText);
            // Update cache is shown only for the sync-answer type and, like save, is disabled
            // while the competition is active.
            __output.Write("</button>\n    <button id=\"update-cache\" data-bind=\"click: updateCache, visible: isSyncAnswer, disable: isButtonDisabled, attr: { class: buttonClass }\" type=\"button\">");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.UpdateCacheText);
            // The script starts here. Status polling runs every 5000 ms under a named cancel
            // token, and the same token is later used to stop it. disableAllInputtes toggles the
            // disabled attribute on every input inside .form-table.
            __output.Write("</button>\n</div>\n\n<script type=\"text/javascript\">\n    function disableAllInputtes(value) {\n        $(\".form-table :input\").attr('disabled', value);\n    }\n\n    $(function () {\n        const GET_STATUS_COMPETIOTION_POLLING_INTERVAL = 5000;\n        const GET_STATUS_COMPETIOTION_CANCEL_TOKEN = \"cancelGetStatusCompetiotion\";\n\n        $(\"button\").olimpbutton();\n        $('select').combobox();\n\n        var checkEmptyValue = function (value) {\n            if (value == null)\n                return \"\";\n            return value;\n        }\n\n        var active = toBoolean('");
            // Active is written inside quotes and turned into a boolean in the browser by
            // toBoolean, which is defined outside this control.
            __output.Write(Model.Config.Active);
            __output.Write("');\n\n        var viewModel = {\n            type: ko.observable('");
            // Type and the other quoted values are written as raw text inside single quotes
            // without escaping; only courseName and groupName go through JavaScriptStringEncode.
            __output.Write(Model.Config.Type);
            __output.Write("'),\n            autoAwake: ko.observable(toBoolean('");
            // AutoAwake is written inside quotes and passed to toBoolean, unlike the Config flags
            // below, which are written as bare literals.
            __output.Write(Model.AutoAwake);
            __output.Write("')),\n            prepareForAnswerTimeout: ko.observable(");
            // The timeout values are written unquoted, so they become JavaScript numbers; an empty
            // value would leave ko.observable() with no argument.
            __output.Write(Model.PrepareForAnswerTimeout);
            __output.Write("),\n            answerHasBeenGivenTimeout: ko.observable(");
            __output.Write(Model.AnswerHasBeenGivenTimeout);
            __output.Write("),\n            answerBlinkingTimeout: ko.observable(");
            __output.Write(Model.AnswerBlinkingTimeout);
            __output.Write("),\n            answerCorrectnessHighlightingTimeout: ko.observable(");
            __output.Write(Model.AnswerCorrectnessHighlightingTimeout);
            __output.Write("),\n            nextStepCountdownDuration: ko.observable(");
            __output.Write(Model.NextStepCountdownDuration);
            __output.Write("),\n            failedAnswerHasBeenGivenTimeout: ko.observable(");
            __output.Write(Model.FailedAnswerHasBeenGivenTimeout);
            __output.Write("),\n            shuffleAnswers: ko.observable(");
            // Boolean.ToString gives "True" or "False"; lowercasing turns that into the JavaScript
            // literals true or false, so the observable holds a real boolean.
            __output.Write(Model.Config.ShuffleAnswers.ToString().ToLower());
            __output.Write("),\n            shuffleQuestions: ko.observable(");
            __output.Write(Model.Config.ShuffleQuestions.ToString().ToLower());
            __output.Write("),\n            showErrors: ko.observable(");
            __output.Write(Model.Config.ShowErrors.ToString().ToLower());
            __output.Write("),\n            showPlace: ko.observable(");
            __output.Write(Model.Config.ShowPlace.ToString().ToLower());
            __output.Write("),\n            showChartOnTimeEnd: ko.observable(");
            __output.Write(Model.Config.ShowChartOnTimeEnd.ToString().ToLower());
            __output.Write("),\n            showAxisOnTop: ko.observable(");
            __output.Write(Model.Config.ShowAxisOnTop.ToString().ToLower());
            __output.Write("),\n            verticalNames: ko.observable(");
            __output.Write(Model.Config.VerticalNames.ToString().ToLower());
            __output.Write("),\n            time: ko.observable('");
            // Time is kept as a quoted string. getStatusCompition multiplies it by 60 and 1000,
            // and JavaScript coerces a numeric string there, for example '15' gives 900000 ms.
            __output.Write(Model.Config.Time);
            __output.Write("'),\n            active: ko.observable(active),\n            guid: ko.observable('");
            __output.Write(Model.Config.MaterialGuid);
            __output.Write("'),\n            courseName: ko.observable(checkEmptyValue('");
            // JavaScriptStringEncode escapes quotes and control characters so the name fits inside
            // the single-quoted literal. checkEmptyValue maps a null argument to an empty string;
            // isDisabledStartButton is true while courseName is empty.
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.SelectedCourseName));
            __output.Write("')),\n            showNumber: ko.observable(");
            __output.Write(Model.Config.ShowNumber.ToString().ToLower());
            __output.Write("),\n            groupId: ko.observable('");
            __output.Write(Model.Config.GroupId);
            __output.Write("'),\n            groupName: ko.observable(checkEmptyValue('");
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.SelectedGroupName));
            __output.Write("')),\n            tablesCount: ko.observable('");
            // TablesCount is quoted. validationModel compares it with 0 using loose equality, so
            // the string '0' still blocks starting a sync competition.
            __output.Write(Model.TablesCount);
            // clearData asks for confirmation, then posts to ClearData; the success message is
            // shown only if the response carries a message field.
            __output.Write("'),\n            clearData: function () {\n                if (confirm(\"");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.DeleteDataText);
            __output.Write("\")) {\n                    $.post(\"");
            __output.Write(Url.Action("ClearData"));
            // getStatusCompition polls GetStatus every 5000 ms, for up to time() minutes in ms.
            // With time 15 that is 900000 ms, about 180 polls.
            __output.Write("\", function (res) {\n                        if (res && res.message) {\n                            $.Calvanex.showSuccess(res.message);\n                        }\n                    });\n                }\n            },\n            getStatusCompition: function () {\n                var self = this;\n                var maxPollingDuration = self.time() * 60 * 1000;\n                $.Calvanex.pollingEvent(function () {\n                    $.get(\"");
            __output.Write(Url.Action("GetStatus"));
            // A falsy status cancels the polling token, marks the model inactive, re-enables
            // inputs and accepts changes. The callback taking a context receives self, the last
            // argument, and posts StartStopCompetition, flipping active and the input state.
            __output.Write("\", function (active) {\n                        if (!active) {\n                            $.Calvanex.cancelTokenPollingEvent.throwCancel(GET_STATUS_COMPETIOTION_CANCEL_TOKEN);\n                            self.active(false);\n                            disableAllInputtes(false);\n                            ko.acceptChanges(self);\n                        }\n                    })},\n                    GET_STATUS_COMPETIOTION_POLLING_INTERVAL,\n                    GET_STATUS_COMPETIOTION_CANCEL_TOKEN,\n                    maxPollingDuration,\n                    function (context) {\n                        var self = context;\n                        $.post(\"");
            __output.Write(Url.Action("StartStopCompetition"));
            // validationModel guards start and stop. A stopped competition cannot start with
            // unsaved changes, as a sync type with zero tables, with an empty course text, or, for
            // exams, with an empty group text. The first failing check shows its notice and
            // returns false.
            __output.Write("\", function (data) {\n                            var active = !self.active();\n                            self.active(active);\n                            disableAllInputtes(active)\n                            ko.acceptChanges(self);\n                        });\n                    },\n                    self\n                );\n            },\n            validationModel: function () {\n                var self = this;\n                if (!self.active() && ko.isDirty(viewModel)) {\n                    $.Calvanex.showMessageNotify($.Calvanex.messageNotifyType.warning, '");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.SettingsChangedMessage);
            __output.Write("');\n                    return false;\n                }\n\n                if (!self.active() && viewModel.isSyncAnswer() && viewModel.tablesCount() == 0) {\n                    $.Calvanex.showMessageNotify($.Calvanex.messageNotifyType.error, \"");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.NoTables);
            // The course name comes from the combobox's visible text box, not from the guid;
            // clearing the text blocks a start even if guid still holds an older value.
            __output.Write("\");\n                    return false;\n                }\n\n                var courseName = $('#material-id').data('ui-combobox').textBox.val();\n                if (courseName === '') {\n                    $.Calvanex.showMessageNotify($.Calvanex.messageNotifyType.warning, '");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.SettingsChangedMessage);
            __output.Write("');\n                    return false;\n                }\n\n                if (viewModel.isExam()) {\n                    var groupName = $('#group-id').data('ui-combobox').textBox.val();\n                    if (groupName === '') {\n                        $.Calvanex.showMessageNotify($.Calvanex.messageNotifyType.warning, '");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.SettingsChangedMessage);
            // manageCompition picks the confirm and success texts from the current active state
            // before posting, so they describe the action being taken, not the state that results.
            __output.Write("');\n                        return false;\n                    }\n                }\n\n                return true;\n            },\n            manageCompition: function () {\n                var self = this;\n                var message = (!self.active()) ? \"");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.CompetitionStart1);
            __output.Write("\" : \"");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.CompetitionFinish1);
            __output.Write("\";\n                var successMessage = (!self.active()) ? \"");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.CompetitionStart2);
            __output.Write("\" : \"");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.CompetitionFinish2);
            __output.Write("\";\n\n                if (!self.validationModel())\n                    return;\n\n                if (confirm(message)) {\n                    $.post(\"");
            __output.Write(Url.Action("StartStopCompetition"));
            // After StartStopCompetition succeeds, active is flipped locally rather than read from
            // the response. Polling restarts only when a common-type competition becomes active;
            // stopping cancels the polling token whatever the type.
            __output.Write("\", function (data) {\n                        var active = !self.active();\n                        self.active(active);\n                        ko.acceptChanges(viewModel);\n                        disableAllInputtes(active);\n                        if (active) {\n                            if (viewModel.isCommonCompettition())\n                                self.getStatusCompition();\n                        } else {\n                            $.Calvanex.cancelTokenPollingEvent.throwCancel(GET_STATUS_COMPETIOTION_CANCEL_TOKEN);\n                        }\n                        $.Calvanex.showSuccess(successMessage);\n                    });\n                }\n            },\n            awake: function () {\n                if (confirm('");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.NextStep);
            __output.Write("')) {\n                    $.post(\"");
            // Awake goes to the SyncAnswerCompetition controller in the Competition area, unlike
            // the other posts, which go to this control's controller. The response's IsSuccsessed
            // field chooses between the success and error notice.
            __output.Write(Url.Action("Awake", "SyncAnswerCompetition", new { area = "Competition" }));
            __output.Write("\", function (response) {\n                        if (response.IsSuccsessed) {\n                            $.Calvanex.showSuccess(response.Message);\n                        } else {\n                            $.Calvanex.showError(response.Message);\n                        }\n                    });\n                }\n            },\n            updateCache: function() {\n                $.post(\"");
            // updateCache posts with no data and shows the fixed UpdateCache text on any
            // successful response, ignoring the response body.
            __output.Write(Url.Action("UpdateCache"));
            __output.Write("\", function () {\n                    $.Calvanex.showSuccess('");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.UpdateCache);
            // validateForm runs jQuery validation on #competitionForm first but returns that
            // result only after the combobox checks. An empty course text or a value equal to
            // Guid.Empty's string form writes an error, cancels the event and returns false.
            __output.Write("');\n                });\n            },\n            validateForm: function (e) {\n                var isValid = $(\"#competitionForm\").valid();\n                var courseName = $('#material-id').data('ui-combobox').textBox.val();\n                var courseGuid = $('#material-id').val();\n\n                if (courseName === '' || courseGuid === '");
            __output.Write(Guid.Empty);
            __output.Write("') {\n                    $(\"#combo-box-validation\").html('");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.SelectCourse);
            // For exams, a group is valid only with non-empty text and an id above zero; the loose
            // comparison turns the input's string value into a number, so '0' or '' fails.
            __output.Write("');\n                    e.preventDefault();\n                    return false;\n                }\n\n                if (viewModel.isExam()) {\n                    var groupName = $('#group-id').data('ui-combobox').textBox.val();\n                    var groupId = $('#group-id').val();\n                    if (groupName === '' || groupId <= 0) {\n                        $(\"#group-combo-box-validation\").html('");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.SelectGroup);
            // The type computeds compare type() with the enum name written by the server. This
            // works only if the dropdown option values from CompetitionTypes use those same names.
            // Each evaluation also strips hide-elements from every row.
            __output.Write("');\n                        e.preventDefault();\n                        return false;\n                    }\n                }\n\n                return isValid;\n            }\n        };\n\n        viewModel.isDisabledStartButton = ko.computed(function () {\n            return !viewModel.courseName();\n        }, viewModel);\n\n        viewModel.isCommonCompettition = ko.computed(function () {\n            $('.hide-elements').removeClass('hide-elements');\n            return this.type() === '");
            __output.Write(Calvanex.Domain.LearningCenter.Entities.CompetitionType.Default);
            __output.Write("';\n        }, viewModel);\n\n        viewModel.isSyncAnswer = ko.computed(function () {\n            $('.hide-elements').removeClass('hide-elements');\n            return this.type() === '");
            __output.Write(Calvanex.Domain.LearningCenter.Entities.CompetitionType.SyncCompetition);
            __output.Write("';\n        }, viewModel);\n\n        viewModel.isExam = ko.computed(function () {\n            $('.hide-elements').removeClass('hide-elements');\n            return this.type() === '");
            __output.Write(Calvanex.Domain.LearningCenter.Entities.CompetitionType.ExamCompetition);
            // Both comboboxes fetch suggestions by posting the typed term as filter and passing
            // the jQuery UI response callback straight through. Each clears its own error
            // placeholder when a fetch starts.
            __output.Write("';\n        }, viewModel);\n\n        viewModel.isButtonDisabled = ko.computed(function() {\n            return this.active();\n        }, viewModel);\n\n        viewModel.buttonClass = ko.computed(function () {\n            return this.isButtonDisabled() ? 'calvanex-button calvanex-button-disabled' : 'calvanex-button';\n        }, viewModel);\n\n        viewModel.awakeButtonClass = ko.computed(function () {\n            return this.autoAwake() ? 'calvanex-button calvanex-button-disabled' : 'calvanex-button';\n        }, viewModel);\n\n        viewModel.startButtonClass = ko.computed(function () {\n            return this.isDisabledStartButton() ? 'calvanex-button calvanex-button-disabled' : 'calvanex-button';\n        }, viewModel);\n\n        $('#material-id').combobox({\n            source: function (request, response) {\n                $(\"#combo-box-validation\").html('');\n                $.post('");
            __output.Write(Url.Action("GetMaterials"));
            __output.Write("',\n                    { filter: request.term },\n                    response\n                );\n            },\n            autocompleteWithValue: true\n        });\n\n        $('#group-id').combobox({\n            source: function (request, response) {\n                $(\"#group-combo-box-validation\").html('');\n                $.post('");
            __output.Write(Url.Action("GetGroups"));
            // Existing combobox-change handlers are removed before binding, so rendering this
            // control again does not stack handlers. An empty course text resets guid to the
            // empty-guid string, which validateForm later rejects.
            __output.Write("',\n                    { filter: request.term },\n                    response\n                );\n            },\n            autocompleteWithValue: true\n        });\n\n        $('#group-id').off('combobox-change').on('combobox-change', function () {\n            if (viewModel.isExam()) {\n                var groupName = $('#group-id').data('ui-combobox').textBox.val();\n                if (groupName === '') {\n                    viewModel.groupId(0);\n                }\n                else {\n                    var id = $('#group-id').val();\n                    if (id > 0)\n                        viewModel.groupId(id);\n                }\n            }\n        });\n\n        $('#material-id').off('combobox-change').on('combobox-change', function () {\n            var courseName = $('#material-id').data('ui-combobox').textBox.val();\n            if (courseName === '') {\n                viewModel.guid('");
            __output.Write(Guid.Empty);
            // This unnamed computed re-runs whenever active changes, enabling or disabling every
            // .materials-list combobox to match.
            __output.Write("');\n            }\n            else {\n                var courseGuid = $('#material-id').val();\n                viewModel.guid(courseGuid);\n            }\n        });\n\n        ko.computed(function () {\n            $(\".materials-list\").combobox('option', 'disabled', this.active());\n        }, viewModel);\n\n        viewModel.testStatusText = ko.computed(function () {\n            var message = (!this.active()) ? \"");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.StartCompetitonText);
            __output.Write("\" : \"");
            __output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.FinishCompetitonText);
            // The combobox text boxes are filled from the encoded names before applyBindings,
            // since those names exist only in the view model. Bindings are scoped to
            // #competitionFormTable, so markup outside it is not bound.
            __output.Write("\";\n            return message;\n        }, viewModel);\n\n        $('#material-id').data('ui-combobox').textBox.val(viewModel.courseName());\n        $('#group-id').data('ui-combobox').textBox.val(viewModel.groupName());\n\n        $.Calvanex.ObservableLogger.Init(viewModel);\n        ko.applyBindings(viewModel, $('#competitionFormTable')[0]);\n\n        $('#saveSettings').on('click', function (e) {\n\n            if (!viewModel.validateForm(e))\n                return;\n\n            var courseName = $('#material-id').data('ui-combobox').textBox.val();\n            var groupName = $('#group-id').data('ui-combobox').textBox.val();\n            var data = [\n                { name: 'Config.Type', value: viewModel.type() },\n                { name: 'Config.AutoAwake', value: viewModel.autoAwake() },\n                { name: 'Config.PrepareForAnswerTimeout', value: viewModel.prepareForAnswerTimeout() },\n                { name: 'Config.AnswerHasBeenGivenTimeout', value: viewModel.answerHasBeenGivenTimeout() },\n                { name: 'Config.AnswerBlinkingTimeout', value: viewModel.answerBlinkingTimeout() },\n                { name: 'Config.AnswerCorrectnessHighlightingTimeout', value: viewModel.answerCorrectnessHighlightingTimeout() },\n                { name: 'Config.NextStepCountdownDuration', value: viewModel.nextStepCountdownDuration() },\n                { name: 'Config.FailedAnswerHasBeenGivenTimeout', value: viewModel.failedAnswerHasBeenGivenTimeout() },\n                { name: 'Config.ShuffleAnswers', value: viewModel.shuffleAnswers() },\n                { name: 'Config.ShuffleQuestions', value: viewModel.shuffleQuestions() },\n                { name: 'Config.ShowErrors', value: viewModel.showErrors() },\n                { name: 'Config.ShowPlace', value: viewModel.showPlace() },\n                { name: 'Config.ShowChartOnTimeEnd', value: viewModel.showChartOnTimeEnd() },\n                { name: 'Config.ShowAxisOnTop', value: viewModel.showAxisOnTop() },\n                { name: 'Config.VerticalNames', value: viewModel.verticalNames() },\n                { name: 'Config.Time', value: viewModel.time() },\n                { name: 'Config.Active', value: viewModel.active() },\n                { name: 'Config.MaterialGuid', value: viewModel.guid() },\n                { name: 'Config.CourseName', value: viewModel.courseName() },\n                { name: 'Config.ShowNumber', value: viewModel.showNumber() },\n                { name: 'Config.GroupId', value: viewModel.groupId() },\n                { name: 'Config.GroupName', value: viewModel.groupName() },\n            ];\n\n            $.post('");
            __output.Write(Url.Action("Save", "CompetitionSettings"));
            // The save handler posts every observable under a Config. name so the server binds
            // them to the configuration. On success it stores the names typed before the post and
            // accepts changes, so validationModel's dirty check passes. At load, inputs follow the
            // active state, and polling resumes if a common-type competition is already running.
            __output.Write("', $.param(data), function (res) {\n                viewModel.courseName(courseName);\n                viewModel.groupName(groupName);\n                ko.acceptChanges(viewModel);\n                if (res && res.message)\n                    $.Calvanex.showSuccess(res.message);\n            });\n        });\n\n        disableAllInputtes(active);\n\n        if (active && viewModel.isCommonCompettition())\n            viewModel.getStatusCompition();\n    });\n</script>");
        }
        
        /// <summary>
        /// Attaches __RenderTree as this control's render delegate, so the control renders through
        /// that method instead of rendering child controls.
        /// </summary>
        private void @__BuildControlTree(CompetitionSettingsFormUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        /// <summary>
        /// The base initialization runs first, then the string resource pointer is set from the
        /// static field, and only then is the render delegate attached; rendering relies on that
        /// delegate being in place.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
