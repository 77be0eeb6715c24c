/*
 * Renders the briefing intro settings form as content for the BriefingIntro master page, and the
 * form posts to the Save action of BriefingIntroSettings. The constructor records the page's
 * virtual path. The first constructed instance also stores the wrapped file dependencies on the
 * master and the page in static state that all later instances reuse. FrameworkInitialize then
 * sets the master page, registers a content template whose render delegate writes the markup,
 * attaches those dependencies and turns on request validation. The render method writes general
 * switches bound to Model.Data, a per-field grid of view/edit checkboxes bound to
 * Model.FieldsSettingsModel, a save button, client script that keeps the two checkbox columns
 * consistent, and an optional success notice from Model.Message.
 */
namespace Calvanex.Briefing.Intro.Views.BriefingIntroSettings
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mvc.Html;

    /// <summary>
    /// Page typed to SettingsViewModel, so the Html helpers' lambdas resolve against that model;
    /// IRequiresSessionState makes session state available while it handles a request.
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Briefing.Intro.ViewModels.SettingsViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Static, so it is shared by every instance: only the first constructor that sees it false
        /// builds the dependency list, and later instances skip that work.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        private static object __fileDependencies;
        /// <summary>
        /// Static backing store, so a value set through AutoHandlers on one instance is seen by all
        /// instances.
        /// </summary>
        private static int __autoHandlers;

        public IndexPage()
        {
            // Set on every instance, before the dependency list is built, because each page object
            // needs its own virtual path.
            this.AppRelativeVirtualPath = "~/Views/BriefingIntroSettings/Index.aspx";
            if ((__initialized == false))
            {
                // Wraps the master page and this page as file dependencies, computed once and kept
                // in the static field for FrameworkInitialize to attach on each request.
                __fileDependencies = this.GetWrappedFileDependencies(new string[] {
                        "/Views/Shared/BriefingIntro.master",
                        "~/Views/BriefingIntroSettings/Index.aspx"});
                __initialized = true;
            }
        }

        /// <summary>
        /// Reads and writes the static field rather than per-instance state.
        /// </summary>
        [Obsolete]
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

        /// <summary>
        /// Direct cast, so an InvalidCastException is thrown if Context.Profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Runs from FrameworkInitialize, early enough to assign MasterPageFile, which ASP.NET only
        /// accepts up to PreInit.
        /// </summary>
        private void __BuildControlTree(IndexPage __ctrl)
        {
            this.MasterPageFile = "/Views/Shared/BriefingIntro.master";
            this.InitializeCulture();
            System.Web.UI.ITemplate ctl22 = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_10));
            // The key must match a ContentPlaceHolder ID in the master page; the template's
            // content is rendered into that placeholder.
            this.AddContentTemplate("Calvanex_BriefingIntro_Content", ctl22);
        }

        /// <summary>
        /// Writes the entire body of the content region; called through the delegate installed by
        /// __BuildControl__bctrl_10.
        /// </summary>
        private void __Render__bctrl_10(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("  \n\n    ");
            // BeginForm writes the opening form tag at once and the closing tag when the using
            // block disposes it, so everything up to the save button lands inside the form; the
            // anonymous object adds autocomplete="off".
            using (Html.BeginForm("Save", "BriefingIntroSettings", System.Web.Mvc.FormMethod.Post, new {autocomplete = "off"})) {
                
                __output.Write("<h1>");
                __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Common.BriefingCommonSettings);
                __output.Write("</h1>\n        <div class=\"block\">\n            <table class=\"form-table\">\n                <tr class=\"first\">\n                    <th>\n                        ");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.Data.AllowBriefing));
                __output.Write("\n                    </th>\n                    <td class=\"checkbox\">\n                        ");
                // CheckBoxFor writes a checkbox plus a hidden input with the same name and value
                // false, so an unchecked box still posts false for AllowBriefing.
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.Data.AllowBriefing));
                __output.Write("\n                    </td>\n                </tr>\n                <tr>\n                    <th>\n                        ");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.Data.AlwaysShowKeyboard));
                __output.Write("\n                    </th>\n                    <td class=\"checkbox\">\n                         ");
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.Data.AlwaysShowKeyboard));
                __output.Write("\n                    </td>\n                </tr>\n                <tr>\n                    <th>\n                        ");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.Data.DisplayBriefingPassedButton));
                __output.Write("\n                    </th>\n                    <td class=\"checkbox\">\n                         ");
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.Data.DisplayBriefingPassedButton));
                __output.Write("\n                    </td>\n                </tr>\n                <tr>\n                    <th>\n                        ");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.Data.DisableCamera));
                __output.Write("\n                    </th>\n                    <td class=\"checkbox\">\n                        ");
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.Data.DisableCamera));
                __output.Write("\n                    </td>\n                </tr>\n                <tr class=\"last\">\n                    <th>\n                        ");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.Data.EmulationOfIe));
                __output.Write("\n                    </th>\n                    <td class=\"text-input\">\n                        ");
                // Only text field in the first table; whatever is typed is posted as
                // Data.EmulationOfIe.
                __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, m => m.Data.EmulationOfIe));
                __output.Write("\n                    </td>\n                </tr>\n            </table>\n        </div>\n    \n        <h1>");
                __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Common.BriefingFieldsSettings);
                __output.Write("</h1>\n        <div class=\"block\">\n            <table class=\"form-table\">\n                <tr class=\"first\">\n                    <th style=\"font-weight: bold;\">\n                        ");
                __output.Write(Calvanex.I18N.Calvanex.UserSettings.Field);
                __output.Write("\n                    </th>\n                    <th style=\"font-weight: bold;\">\n                        ");
                __output.Write(Calvanex.I18N.Calvanex.UserSettings.DisableView);
                __output.Write("\n                    </th>\n                    <th style=\"font-weight: bold;\">\n                        ");
                __output.Write(Calvanex.I18N.Calvanex.UserSettings.DisableEdit);
                __output.Write("\n                    </th>\n                </tr>\n                <tr>\n                    <th>\n                        ");
                __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Common.FullName);
                // Full name and birth date rows show disabled inputs with no name, so they are
                // never submitted and have no setting behind them.
                __output.Write("\n                    </th>\n                    <td class=\"checkbox\">\n                        <input type=\"checkbox\" disabled=\"disabled\"/>\n                    </td>\n                    <td class=\"checkbox\">\n                        <input type=\"checkbox\" disabled=\"disabled\"/>\n                    </td>\n                </tr>\n                <tr>\n                    <th>\n                        ");
                __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Common.BirthDate);
                __output.Write("\n                    </th>\n                    <td class=\"checkbox\">\n                        <input type=\"checkbox\" disabled=\"disabled\"/>\n                    </td>\n                    <td class=\"checkbox\">\n                        <input type=\"checkbox\" disabled=\"disabled\"/>\n                    </td>\n                </tr>\n                <tr>\n                    <th>\n                        ");
                __output.Write(Calvanex.I18N.Calvanex.UserSettings.Company);
                __output.Write("\n                    </th>\n                    <td class=\"checkbox\">\n                        ");
                // The viewField and editField classes tie this row's pair of checkboxes to the
                // click handlers in the script below; NotDisplay and NotEdit post as booleans like
                // the other CheckBoxFor fields.
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.FieldsSettingsModel.Company.NotDisplay, new Dictionary<string, object>(){ {"class", "viewField"}}));
                __output.Write("\n                    </td>\n                    <td class=\"checkbox\">\n                        ");
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.FieldsSettingsModel.Company.NotEdit, new Dictionary<string, object>(){ {"class", "editField"}}));
                __output.Write("\n                    </td>\n                </tr>\n                <tr>\n                    <th>\n                        ");
                __output.Write(Calvanex.I18N.Calvanex.UserSettings.Subdivision);
                __output.Write("\n                    </th>\n                    <td class=\"checkbox\">\n                        ");
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.FieldsSettingsModel.Subdivision.NotDisplay, new Dictionary<string, object>(){ {"class", "viewField"}}));
                __output.Write("\n                    </td>\n                    <td class=\"checkbox\">\n                        ");
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.FieldsSettingsModel.Subdivision.NotEdit, new Dictionary<string, object>(){ {"class", "editField"}}));
                __output.Write("\n                    </td>\n                </tr>\n                <tr>\n                    <th>\n                        ");
                __output.Write(Calvanex.I18N.Calvanex.UserSettings.Placement);
                __output.Write("\n                    </th>\n                    <td class=\"checkbox\">\n                        ");
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.FieldsSettingsModel.Placement.NotDisplay, new Dictionary<string, object>(){ {"class", "viewField"}}));
                __output.Write("\n                    </td>\n                    <td class=\"checkbox\">\n                        ");
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.FieldsSettingsModel.Placement.NotEdit, new Dictionary<string, object>(){ {"class", "editField"}}));
                __output.Write("\n                    </td>\n                </tr>\n                <tr>\n                    <th>\n                        ");
                __output.Write(Calvanex.I18N.Calvanex.UserSettings.Appointments);
                __output.Write("\n                    </th>\n                    <td class=\"checkbox\">\n                        ");
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.FieldsSettingsModel.Appointment.NotDisplay, new Dictionary<string, object>(){ {"class", "viewField"}}));
                __output.Write("\n                    </td>\n                    <td class=\"checkbox\">\n                        ");
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.FieldsSettingsModel.Appointment.NotEdit, new Dictionary<string, object>(){ {"class", "editField"}}));
                __output.Write("\n                    </td>\n                </tr>\n                <tr>\n                    <th>\n                        ");
                __output.Write(Calvanex.I18N.Calvanex.UserSettings.Number);
                __output.Write("\n                    </th>\n                    <td class=\"checkbox\">\n                        ");
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.FieldsSettingsModel.Number.NotDisplay, new Dictionary<string, object>(){ {"class", "viewField"}}));
                // Number has only a NotDisplay setting; its edit column is a disabled, unnamed
                // placeholder.
                __output.Write("\n                    </td>\n                    <td class=\"checkbox\">\n                        <input type=\"checkbox\" disabled=\"disabled\"/>\n                    </td>\n                </tr>\n                <tr class=\"last\">\n                    <th>\n                        ");
                __output.Write(Calvanex.I18N.Calvanex.UserSettings.HireDate);
                __output.Write("\n                    </th>\n                    <td class=\"checkbox\">\n                        ");
                // HireDate likewise binds only NotDisplay, and its edit cell is a disabled
                // placeholder.
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.FieldsSettingsModel.HireDate.NotDisplay, new Dictionary<string, object>(){ {"class", "viewField"}}));
                __output.Write("                        \n                    </td>\n                    <td class=\"checkbox\">\n                      <input type=\"checkbox\" disabled=\"disabled\"/>\n                    </td>\n                </tr>\n            </table>\n        </div>\n\n        <button type=\"submit\">");
                __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Common.Save);
                __output.Write("</button>\n\n    ");
            }
            // The script comes after the form, so the checkboxes already exist when the handlers
            // bind. Unchecking "disable edit" clears the row's "disable view"; checking "disable
            // view" checks the row's "disable edit" unless that box is disabled. For example,
            // ticking Company's view box also ticks its edit box, so a hidden field is never left
            // editable. Rows whose edit box is disabled (Number, HireDate) keep it unchanged.
            __output.Write("<script type=\"text/ecmascript\">\n        $(function () {\n            $('button').olimpbutton();\n        })\n\n        $(\".editField\").on('click', function () {\n            if (!$(this).is(':checked'))\n                $(this).parent().siblings('td').find('input[class=viewField]').prop('checked', false);\n        });\n\n        $(\".viewField\").on('click', function () {\n            if ($(this).is(':checked'))\n                $(this).parent().siblings('td').find('input[class=editField]:not([disabled])').prop('checked', true);\n        });\n    </script>\n    \n    \n    ");
            // A null or empty Message writes no script, so no notice appears on a plain GET.
            if (!String.IsNullOrEmpty(Model.Message)) {
                __output.Write("<script type=\"text/javascript\">\n            $(function () {\n                $.Calvanex.showSuccess(");
                // With addDoubleQuotes true the message is written as a quoted JavaScript string
                // with special characters escaped, e.g. Saved "A" becomes "Saved \"A\"".
                __output.Write(System.Web.HttpUtility.JavaScriptStringEncode(Model.Message, true));
                __output.Write(");\n            });\n        </script>\n    ");
            }
        }

        /// <summary>
        /// Builds no child controls; it only makes the container render through __Render__bctrl_10.
        /// </summary>
        private void __BuildControl__bctrl_10(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(this.__Render__bctrl_10);
        }

        /// <summary>
        /// Order matters: the base initialization runs first, then the control tree sets the master
        /// page and content template, then the file dependencies are added.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            // Marks the request collections for validation, so reading posted input the framework
            // judges dangerous throws instead of returning it.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed constant, so every instance of this page reports the same type hash.
        /// </summary>
        public override int GetTypeHashCode()
        {
            return 1252051468;
        }
    }
}
