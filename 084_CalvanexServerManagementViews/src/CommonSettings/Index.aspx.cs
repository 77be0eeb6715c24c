/*
 * Renders the settings screen of the server-management site inside the ServerManagement master
 * page and lets the user send the changed values back. The build step sets the master page and
 * registers two content templates, one for the script placeholder and one for the content
 * placeholder, each drawn by a render method bound through a delegate. The content method writes a
 * form of labelled inputs bound to CommonSettingsViewModel, and the script method writes
 * SaveSettings, which reads those inputs by element id and posts them as one object to the
 * SaveSettings action. The element ids written by the Html helpers must match the ids the script
 * reads, so renaming a model property means changing both places.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Calvanex.Core.Mvc;

namespace Calvanex.ServerManagement.Views.CommonSettings
{
    /// <summary>
    /// Page class for the CommonSettings Index view, typed to CommonSettingsViewModel so Model and
    /// the strongly typed Html helpers are available in the render methods; IRequiresSessionState
    /// gives it read and write access to session state.
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.ServerManagement.ViewModels.CommonSettingsViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {

        /// <summary>
        /// Static flag, shared by every instance in the app domain, so the file dependency list
        /// below is built once by the first constructed page and reused by the rest.
        /// </summary>
        private static bool __initialized;


        /// <summary>
        /// Passed to SetStringResourcePointer in FrameworkInitialize with offset 0; it is shared by
        /// all instances and is not assigned anywhere in this class.
        /// </summary>
        private static object __stringResource;

        /// <summary>
        /// Wrapped dependency list for the master page and this page, filled once in the
        /// constructor and attached to each instance in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Backing store for AutoHandlers; because it is static, a value set through one page
        /// instance is seen by every other instance.
        /// </summary>
        private static int __autoHandlers;

        #region Constructors and Destructors

        static IndexPage() {
        }

        /// <summary>
        /// Sets the app-relative path of the page before anything else, then fills the shared
        /// dependency list only on the first construction.
        /// </summary>
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/CommonSettings/Index.aspx";
            // The check and the assignment below are not locked, so two pages built at the same
            // moment can both run GetWrappedFileDependencies; each run stores the same two paths.
            if ((__initialized == false)) {
                IndexPage.__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                            "/Views/Shared/ServerManagement.master",
                            "~/Views/CommonSettings/Index.aspx"});
                __initialized = true;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Overrides the base property so reads and writes go to the static field instead of
        /// per-instance state.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return IndexPage.__autoHandlers;
            }
            set {
                IndexPage.__autoHandlers = value;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Direct cast of the context profile, so it throws InvalidCastException if the configured
        /// profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the page tree: master page first, then culture, then the two content templates
        /// with literal newlines between them. The string keys passed to AddContentTemplate must
        /// equal the ContentPlaceHolder ids in the master page, or the content has nowhere to go.
        /// </summary>
        private void __BuildControlTree(Calvanex.ServerManagement.Views.CommonSettings.IndexPage __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            // Set here, during the build, so the master page is known before the content templates
            // below are matched to its placeholders.
            this.MasterPageFile = "/Views/Shared/ServerManagement.master";
            this.InitializeCulture();
            // The script template; its builder calls __BuildControl__bctrl_7, which binds
            // __Render__bctrl_7 as the render method of the template container.
            this.AddContentTemplate("Calvanex_ServerManagement_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_7)));
            // Whitespace between the two content blocks is kept as literal controls in the page
            // tree.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_ServerManagement_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_8)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        /// <summary>
        /// Writes the client script. SaveSettings returns early when jQuery validation reports the
        /// form invalid; otherwise it posts the values and passes null as the success callback, so
        /// the response is not used on the page.
        /// </summary>
        private void __Render__bctrl_7(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            // The .valid() call needs the jQuery validation plugin on the page and a form inside
            // the #main element; the form is written by the content template.
            __output.Write("\n    <script type=\"text/javascript\">\n        function SaveSettings() {\n            if" +
                    " (!$(\"#main\").find(\'form\').valid()) return;\n            $.post(\'");

            // The post target is built with Url.Action, so it follows the routing table instead of
            // a fixed path.
            __output.Write(this.Url.Action("SaveSettings", "CommonSettings"));

            // Checkboxes are read by [0].checked, because the CheckBoxFor helper also writes a
            // hidden input with the same name but no id, and the id selector returns only the
            // visible checkbox. Text boxes and dropdowns are read through .value or .val(). On
            // load, and on every click of UnlimitedAccess, ExamEarlyAccessInDays is disabled while
            // UnlimitedAccess is checked; SaveSettings still reads that field through .val(), so
            // its value is sent either way.
            __output.Write(@"', {
                RequiredWorkerNumber: $('#RequiredWorkerNumber')[0].checked,
                AllowDownloadJournal: $('#AllowDownloadJournal')[0].checked,
                TemplateDownloadJournal: $('#TemplateDownloadJournal')[0].value,
                Department: $('#Department')[0].value,
                EntranceType: $('#EntranceType').val(),
                NotShowPreshiftBriefing: $('#NotShowPreshiftBriefing')[0].checked,
                DontShowTrafficLightAtSplash: $('#DontShowTrafficLightAtSplash')[0].checked,
                DontShowTrafficLightAtSplash4GlobalSystemUsers: $('#DontShowTrafficLightAtSplash4GlobalSystemUsers')[0].checked,
                CustomStyles: $('#CustomStyles').val(),
                QuestionHelpType: $(""#QuestionHelpType"").val(),
                PreshiftQuestionHelpType: $(""#PreshiftQuestionHelpType"").val(),
                UnlimitedAccess: $(""#UnlimitedAccess"")[0].checked,
                ExamEarlyAccessInDays: $(""#ExamEarlyAccessInDays"").val(),
                AdvertAccessInDays: $(""#AdvertAccessInDays"").val(),
                NecessaryShiftCause: $(""#NecessaryShiftCause"")[0].checked,
                AcceptableErrorCount: $(""#AcceptableErrorCount"").val(),
                AllowGroupExam: $(""#AllowGroupExam"")[0].checked,
                ShowQRCodeForMobileApp: $(""#ShowQRCodeForMobileApp"")[0].checked,
                IsWebCameraEnable: $(""#IsWebCameraEnable"")[0].checked,
                ShowRating: $(""#ShowRating"")[0].checked,
                EndButtonPhrase: $(""#EndButtonPhrase"").val()
            }, null, 'json');
        };
        $(function () {
            if ($(""#UnlimitedAccess"")[0].checked) {
                $(""#ExamEarlyAccessInDays"").prop(""disabled"", true);
            }

            $(""#UnlimitedAccess"").click(function () {
                if ($(""#UnlimitedAccess"")[0].checked)
                    $(""#ExamEarlyAccessInDays"").prop(""disabled"", true);
                else
                    $(""#ExamEarlyAccessInDays"").prop(""disabled"", false);
            });
        })
    </script>
");
        }

        /// <summary>
        /// Binds the script render method to the container created for the script placeholder, so
        /// that container draws itself by calling this page's method.
        /// </summary>
        private void __BuildControl__bctrl_7(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_7));
        }

        /// <summary>
        /// Writes the settings form as one table in three sections, headed by CommonSettingsTitle,
        /// PreshiftSettingsTitle and ViewSettingsTitle, and then writes the Save button.
        /// </summary>
        private void __Render__bctrl_8(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");

            // A null action and a null controller make BeginForm post back to the current action
            // and controller; the using block closes the form tag when it ends.
            using (Html.BeginForm((string)null, (string)null)) {

                // Turns on client validation for this view context, so the Html helpers below add
                // validation attributes that the check in SaveSettings can use.
                Html.EnableClientValidation();

                __output.Write("<div class=\"block\">\n            <table class=\"form-table\">\n                <tr class" +
                        "=\"first\">\n                    <th><h1>");

                __output.Write(Calvanex.ServerManagement.I18N.CommonSettings.CommonSettingsTitle);

                __output.Write("</h1></th>\n                    <td></td>\n                </tr>\n    " +
                        "            <tr>\n                    <th>");

                __output.Write(Calvanex.ServerManagement.I18N.CommonSettings.RequiredWorkerNumber);

                __output.Write("</th>\n                    <td class=\"checkbox\">\n                        ");

                // Only this checkbox and the AllowDownloadJournal checkbox depend on
                // CanEditSettings. When it is false, the attribute dictionary also carries
                // disabled="disabled"; when it is true, only the name is set.
                __output.Write(
                                        Html.CheckBoxFor(m => m.RequiredWorkerNumber,
                                        (Model.CanEditSettings) ? new Dictionary<string, object> { { "Name", "RequiredWorkerNumber" } } : new Dictionary<string, object> { { "Name", "RequiredWorkerNumber" }, { "disabled", "disabled" } }));


                __output.Write("\n                    </td>\n                </tr>\n                <tr>\n   " +
                        "                 <th>");

                __output.Write(Calvanex.ServerManagement.I18N.CommonSettings.AllowDownloadJournal);

                __output.Write("</th>\n                    <td class=\"checkbox\">\n                       " +
                        " ");

                // Same choice as the row above: a disabled checkbox is still read by its id in
                // SaveSettings and sent with its current checked state.
                __output.Write(Html.CheckBoxFor(m => m.AllowDownloadJournal,
                                            (Model.CanEditSettings) ? new Dictionary<string, object> { { "Name", "AllowDownloadJournal" } } : new Dictionary<string, object> { { "Name", "AllowDownloadJournal" }, { "disabled", "disabled" } }));

                __output.Write("\n                    </td>\n                </tr>\n                <tr>\n   " +
                        "                 <th>");

                __output.Write(Calvanex.ServerManagement.I18N.CommonSettings.TemplateDownloadJournal);

                __output.Write("</th>\n                    <td class=\"checkbox\">\n                       " +
                        " ");

                // The options come from Model.AllJournals, and the item whose value matches
                // TemplateDownloadJournal is shown as selected.
                __output.Write(Html.DropDownListFor(m => m.TemplateDownloadJournal, Model.AllJournals, new { @class="notify-option-combobox"}));

                __output.Write("\n                    </td>\n                </tr>\n                <tr>\n  " +
                        "                  <th>");

                // Department, ExamEarlyAccessInDays, AdvertAccessInDays, AcceptableErrorCount and
                // EndButtonPhrase each follow one pattern: a label, a validation message above the
                // input, then a text box whose id SaveSettings reads.
                __output.Write(Html.LabelFor(m => m.Department));

                __output.Write("</th>\n                    <td>\n                        <div class=\"o" +
                        "limp-validation-error\">");

                __output.Write(Html.ValidationMessageFor(m => m.Department));

                __output.Write("</div>\n                        ");

                __output.Write(Html.TextBoxFor(m => m.Department));

                __output.Write("\n                    </td>\n                </tr>\n                <tr>\n  " +
                        "                  <th>");

                __output.Write(Html.LabelFor(m => m.QuestionHelpType));

                __output.Write("</th>\n                    <td>\n                        ");

                // The dictionary goes into the overload slot that takes select items, so the
                // dropdown's options are built from that dictionary argument rather than from a
                // list on the model.
                __output.Write(Html.DropDownListFor(m => m.QuestionHelpType, new Dictionary<string, object> { { "Name", "questionHelpType" } }));


                __output.Write("\n                    </td>\n                </tr>\n                <tr>\n" +
                        "                    <th>");

                __output.Write(Html.LabelFor(m => m.UnlimitedAccess));

                __output.Write("</th>\n                    <td class=\"checkbox\">\n                       " +
                        " ");

                // The Name values given in these attribute objects, some in lower camel case, only
                // affect the submitted field names; SaveSettings finds every element by id, which
                // the helper builds from the property name.
                __output.Write(Html.CheckBoxFor(m => m.UnlimitedAccess, new { Name = "unlimitedAccess" }));

                __output.Write("\n                    </td>\n                </tr>\n                <tr" +
                        ">\n                    <th>");

                __output.Write(Html.LabelFor(m => m.ExamEarlyAccessInDays));

                __output.Write("</th>\n                    <td>\n                        <div class=" +
                        "\"calvanex-validation-error\">");

                __output.Write(Html.ValidationMessageFor(m => m.ExamEarlyAccessInDays));

                __output.Write("</div>\n                        ");

                // The script disables this box while UnlimitedAccess is checked, both on load and
                // on every click.
                __output.Write(Html.TextBoxFor(m => m.ExamEarlyAccessInDays));

                __output.Write("\n                    </td>\n                </tr>\n                <tr" +
                        ">\n                    <th>");

                __output.Write(Html.LabelFor(m => m.AdvertAccessInDays));

                __output.Write("</th>\n                    <td>\n                        <div class=" +
                        "\"calvanex-validation-error\">");

                __output.Write(Html.ValidationMessageFor(m => m.AdvertAccessInDays));

                __output.Write("</div>\n                        ");

                __output.Write(Html.TextBoxFor(m => m.AdvertAccessInDays));

                __output.Write("\n                    </td>\n                </tr>\n                <tr" +
                        ">\n                    <th>");

                __output.Write(Html.LabelFor(m => m.NecessaryShiftCause));

                __output.Write("</th>\n                    <td class=\"checkbox\">\n                      " +
                        "  ");

                __output.Write(Html.CheckBoxFor(m => m.NecessaryShiftCause, new { Name = "NecessaryShiftCause" }));

                __output.Write("\n                    </td>\n                </tr>\n                <tr" +
                        ">\n                    <th>");

                __output.Write(Html.LabelFor(m => m.AcceptableErrorCount));

                __output.Write("</th>\n                    <td>\n                        <div class=" +
                        "\"calvanex-validation-error\">");

                __output.Write(Html.ValidationMessageFor(m => m.AcceptableErrorCount));

                __output.Write("</div>\n                        ");

                // SaveSettings sends this value as the string that .val() returns.
                __output.Write(Html.TextBoxFor(m => m.AcceptableErrorCount, new { Name = "AcceptableErrorCount" }));


                __output.Write("\n                    </td>\n                </tr>\n                <tr" +
                        ">\n                    <th>");

                __output.Write(Html.LabelFor(m => m.AllowGroupExam));

                __output.Write("</th>\n                    <td class=\"checkbox\">\n                      " +
                        "  ");

                __output.Write(Html.CheckBoxFor(m => m.AllowGroupExam, new { Name = "AllowGroupExam" }));

                __output.Write("\n                    </td>\n                </tr>\n                <tr" +
                        ">\n                    <th>");

                __output.Write(Html.LabelFor(m => m.ShowQRCodeForMobileApp));

                __output.Write("</th>\n                    <td class=\"checkbox\">\n                       " +
                        " ");

                __output.Write(Html.CheckBoxFor(m => m.ShowQRCodeForMobileApp,
                                            new {Name = "ShowQRCodeForMobileApp"}));


                __output.Write("\n                    </td>\n                </tr>\n                <tr" +
                        ">\n                    <th><h1>");

                // Header row for the second section; the preshift rows below go to EntranceType,
                // PreshiftQuestionHelpType and NotShowPreshiftBriefing in the posted object.
                __output.Write(Calvanex.ServerManagement.I18N.CommonSettings.PreshiftSettingsTitle);

                __output.Write("</h1></th>\n                    <td></td>\n                </tr>\n    " +
                        "            <tr>\n                    <th>");

                __output.Write(Html.LabelFor(m => m.EntranceType));

                __output.Write("</th>\n                    <td>\n                        ");

                // Same overload as the QuestionHelpType dropdown: the dictionary is passed where
                // the select items go.
                __output.Write(Html.DropDownListFor(m => m.EntranceType, new Dictionary<string, object> { { "Name", "entranceType" } }));


                __output.Write("\n                    </td>\n                </tr>\n                <tr>" +
                        "\n                    <th>");

                __output.Write(Html.LabelFor(m => m.PreshiftQuestionHelpType));

                __output.Write("</th>\n                    <td>\n                        ");

                __output.Write(Html.DropDownListFor(m => m.PreshiftQuestionHelpType, new Dictionary<string, object> { { "Name", "preshiftQuestionHelpType" } }));


                __output.Write("\n                    </td>\n                </tr>\n                <tr" +
                        ">\n                    <th>");

                __output.Write(Html.LabelFor(m => m.NotShowPreshiftBriefing));

                __output.Write("</th>\n                    <td class=\"checkbox\">\n                      " +
                        "  ");

                __output.Write(Html.CheckBoxFor(m => m.NotShowPreshiftBriefing, new { Name = "notShowPreshiftBriefing" }));


                __output.Write("\n                    </td>\n                </tr>\n                <tr" +
                        ">\n                    <th>");

                __output.Write(Html.LabelFor(m => m.ShowRating));

                __output.Write("</th>\n                    <td class=\"checkbox\">\n                      " +
                        "  ");

                __output.Write(Html.CheckBoxFor(m => m.ShowRating, new { Name = "ShowRating" }));

                __output.Write("\n                    </td>\n                </tr>\n                <tr" +
                        ">\n                    <th>");

                __output.Write(Html.LabelFor(m => m.EndButtonPhrase));

                __output.Write("</th>\n                    <td>\n                        <div class=" +
                        "\"calvanex-validation-error\">");

                __output.Write(Html.ValidationMessageFor(m => m.EndButtonPhrase));

                __output.Write("</div>\n                         ");

                __output.Write(Html.TextBoxFor(m => m.EndButtonPhrase));

                __output.Write("\n                    </td>\n                </tr>\n                <tr>" +
                        "\n                    <th><h1>");

                // Header row for the third section, which opens with a row of class "first", like
                // the first section does.
                __output.Write(Calvanex.ServerManagement.I18N.CommonSettings.ViewSettingsTitle);

                __output.Write("</h1></th>\n                    <td></td>\n                </tr>\n      " +
                        "          <tr class=\"first\">\n                    <th>");

                __output.Write(Html.LabelFor(m => m.DontShowTrafficLightAtSplash));

                __output.Write("</th>\n                    <td class=\"checkbox\">\n                      " +
                        "  ");

                __output.Write(Html.CheckBoxFor(m => m.DontShowTrafficLightAtSplash, new { Name = "DontShowTrafficLightAtSplash" }));

                __output.Write("\n                    </td>\n                </tr>\n                <tr" +
                        ">\n                    <th>");

                __output.Write(Html.LabelFor(m => m.DontShowTrafficLightAtSplash4GlobalSystemUsers));

                __output.Write("</th>\n                    <td class=\"checkbox\">\n                      " +
                        "  ");

                __output.Write(Html.CheckBoxFor(m => m.DontShowTrafficLightAtSplash4GlobalSystemUsers, 
                    new
                    {
                       Name = "DontShowTrafficLightAtSplash4GlobalSystemUsers" 
                              
                    }));


                __output.Write("\n                    </td>\n                </tr>\n               " +
                        " <tr>\n                    <th>");

                __output.Write(Html.LabelFor(m => m.IsWebCameraEnable));

                __output.Write("</th>\n                    <td class=\"checkbox\">\n                      " +
                        "  ");

                __output.Write(Html.CheckBoxFor(m => m.IsWebCameraEnable, new { Name = "IsWebCameraEnable" }));

                __output.Write("\n                    </td>\n                </tr>\n                <tr " +
                        "class=\"last\">\n                    <th>");

                __output.Write(Html.LabelFor(m => m.CustomStyles));

                __output.Write("</th>\n                    <td>\n                        ");

                // CustomStyles is a multi-line text area; SaveSettings reads it with .val(), so
                // line breaks the user types are kept in the posted text.
                __output.Write(Html.TextAreaFor( m => m.CustomStyles, new { @class = "textarea-big"}));

                __output.Write("\n                    </td>\n                </tr>\n            </tab" +
                        "le>  \n        </div>     \n    ");
            }

            // Written after the using block has closed the form. Its onclick calls SaveSettings,
            // which sends the values with $.post on its own.
            __output.Write("<button class=\"calvanex-button\" type=\"submit\" onclick=\"SaveSettings()\"> ");


            __output.Write(Calvanex.I18N.PlatformShared.Save);

            __output.Write("</button>\n");
        }

        /// <summary>
        /// Binds the form render method to the container created for the content placeholder.
        /// </summary>
        private void __BuildControl__bctrl_8(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_8));
        }

        /// <summary>
        /// Runs the base set-up first, then points the page at its string resource, builds the
        /// tree, and finally attaches the dependency list the constructor filled.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Set before the tree is built, so the build runs with the string resource already in
            // place.
            this.SetStringResourcePointer(IndexPage.__stringResource, 0);
            // The page passes itself, so content templates and literals are added to this
            // instance.
            this.__BuildControlTree(this);
            // Attaches the master page and this file as dependencies of the page, so the framework
            // can track changes to either of them.
            this.AddWrappedFileDependencies(IndexPage.__fileDependencies);
        }

        /// <summary>
        /// Returns a fixed value, the same for every instance of this page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 755477005;
        }

        #endregion
    }
}
