/*
 * Serves an administration page that edits appearance settings: eight checkboxes, a CSS text area
 * and a save button, shown inside the server-management master page. The constructor computes the
 * page's file dependencies once into static fields, and FrameworkInitialize then builds the
 * control tree, attaches those dependencies and turns on request validation. The control tree sets
 * the master page and registers a content template whose container is rendered by
 * __Render__bctrl_10. That render method writes the form's HTML followed by a script that builds a
 * Knockout view model from the model's values and binds it to the form. On save, the script posts
 * the values with isCheck false; if the reply is not successful, it asks for confirmation and
 * posts again with isCheck true.
 */
using System.Globalization;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;

using I18NDomainConfig = Calvanex.I18N.Domain.Config;
using I18NCalvanex = Calvanex.I18N.Calvanex;
using I18NPlatformShared = Calvanex.I18N.PlatformShared;

namespace Calvanex.ServerManagement.Views.Appearance
{   
    /// <summary>
    /// Класс представления 'IndexPage'.
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.ServerManagement.ViewModels.AppearancуViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        #region Static Members
        
        /// <summary>
        /// Static flag set by the first constructor run, so later instances reuse the dependency
        /// list already stored in __fileDependencies instead of rebuilding it.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Handed to SetStringResourcePointer with offset 0 in FrameworkInitialize; within this
        /// class it is only read.
        /// </summary>
        private static global::System.Object __stringResource;
        
        /// <summary>
        /// Wrapped dependency list built once in the constructor and shared by all instances;
        /// FrameworkInitialize attaches it to each page object.
        /// </summary>
        private static global::System.Object __fileDependencies;
        
        /// <summary>
        /// Backing store for AutoHandlers; because it is static, a value set through one instance
        /// is seen by every instance.
        /// </summary>
        private static System.Int32 __autoHandlers;
        
        /// <summary>
        /// Статический конструктор класса 'IndexPage'.
        /// </summary>
        static IndexPage()
        {
        }
        #endregion
        
        /// <summary>  
        /// Конструктор класса 'IndexPage'.
        /// </summary>
        public IndexPage()
        {
            // Virtual path of the markup this page represents, assigned on every instance, not
            // only the first.
            this.AppRelativeVirtualPath = "~/Views/Appearance/Index.aspx";
            if ((global::Calvanex.ServerManagement.Views.Appearance.IndexPage.__initialized == false))
            {
                // Lists the master page and the page's own markup as dependencies, so a change to
                // either file is tracked for this page.
                System.String[] dependencies = new System.String[2];
                dependencies[0] = "/Views/Shared/ServerManagement.master";
                dependencies[1] = "~/Views/Appearance/Index.aspx";
                global::Calvanex.ServerManagement.Views.Appearance.IndexPage.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::Calvanex.ServerManagement.Views.Appearance.IndexPage.__initialized = true;
            }
        }
        
        /// <summary>
        /// Marked obsolete to match the obsolete base member it overrides; reads and writes go to
        /// the shared static field.
        /// </summary>
        [System.Obsolete]
        protected override System.Int32 AutoHandlers
        {
            get
            {
                return global::Calvanex.ServerManagement.Views.Appearance.IndexPage.__autoHandlers;
            }
            set
            {
                global::Calvanex.ServerManagement.Views.Appearance.IndexPage.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Gets the ApplicationInstance property
        /// </summary>
        protected new global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                // Hides the base member with a version typed as HttpApplication, cast from the
                // current context.
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Gets the Profile property
        /// </summary>
        protected new global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Direct cast of the context's profile; if the configured profile is not a
                // DefaultProfile, the cast throws InvalidCastException.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Runs once per page object from FrameworkInitialize; it sets the page-level settings
        /// before registering the content, so the master page is known when content is placed.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.ServerManagement.Views.Appearance.IndexPage __ctrl)
        {
            #line 3 "~/Views/Appearance/Index.aspx"
            this.Title = string.Empty;
            
            #line default
            #line hidden
            #line 5 "~/Views/Appearance/Index.aspx"
            // The content registered below is placed into this master page, so the placeholder id
            // used there must exist in it.
            this.MasterPageFile = "/Views/Shared/ServerManagement.master";
            
            #line default
            #line hidden
            // Runs before the content template is registered; the render step later reads
            // CultureInfo.CurrentUICulture to tell the client localization service which culture
            // to use.
            this.InitializeCulture();
            #line 7 "~/Views/Appearance/Index.aspx"
            // The id must match a content placeholder in the master page; the builder calls
            // __BuildControl__bctrl_10 when the template is instantiated.
            this.AddContentTemplate("Calvanex_ServerManagement_Content", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_10));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Writes literal markup and helper output strictly in document order into the content
        /// container; the form comes first, then the script that binds to it by the form's id.
        /// </summary>
        private void __Render__bctrl_10(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n\n    ");
            
            #line 9 "~/Views/Appearance/Index.aspx"
            // Called before BeginForm so that the form and the fields inside it are rendered with
            // client-side validation enabled.
            this.Html.EnableClientValidation();
            
            #line default
            #line hidden
            __output.Write("<h1>");
            
            #line 10 "~/Views/Appearance/Index.aspx"
            __output.Write(I18NCalvanex.Apperance.Appearance);
            
            #line default
            #line hidden
            __output.Write("</h1>\n\n    ");
            
            #line 12 "~/Views/Appearance/Index.aspx"
            // The form's id is what the script uses to find it; the using block makes the helper
            // write the closing form tag when it is disposed at the matching brace. The form's
            // action targets the Save action of the CompetitionAppearance controller.
            using (Html.BeginForm("Save", "CompetitionAppearance", FormMethod.Post, new { id = "lms-appearance-form", autocomplete = "off"}))
            {
                
            #line default
            #line hidden
            __output.Write("<div class=\"block block-before-float-button\">\n            <table class=\"form-table\">" +
                    "\n                <tr class=\"first\">\n                    <th>");
            
            #line 15 "~/Views/Appearance/Index.aspx"
            __output.Write(I18NDomainConfig.AppliesLmsCssToWholeSystem);
            
            #line default
            #line hidden
            __output.Write("</th>\n                    <td class=\"checkbox\">\n                        ");
            
            #line 17 "~/Views/Appearance/Index.aspx"
            // MVC turns the underscore in data_bind into a data-bind attribute; each binding name
            // here must match an observable of the same name in the script's view model, or
            // Knockout reports an error while binding.
            __output.Write(Html.CheckBoxFor(m => m.AppliesToWholeSystem, new { data_bind="checked: appliesToWholeSystem" }));
            
            #line default
            #line hidden
            __output.Write("\n                    </td>\n                </tr>\n                <tr>\n             " +
                    "       <th>");
            
            #line 21 "~/Views/Appearance/Index.aspx"
            __output.Write(I18NDomainConfig.HideExamButton);
            
            #line default
            #line hidden
            __output.Write("</th>\n                    <td class=\"checkbox\">\n                        ");
            
            #line 23 "~/Views/Appearance/Index.aspx"
            __output.Write(Html.CheckBoxFor(m => m.HideExamButton, new { data_bind="checked: hideExamButton" }));
            
            #line default
            #line hidden
            __output.Write("\n                    </td>\n                </tr>\n                <tr>\n          " +
                    "          <th>");
            
            #line 27 "~/Views/Appearance/Index.aspx"
            __output.Write(I18NDomainConfig.HidePrepareButton);
            
            #line default
            #line hidden
            __output.Write("</th>\n                    <td class=\"checkbox\">\n                        ");
            
            #line 29 "~/Views/Appearance/Index.aspx"
            __output.Write(Html.CheckBoxFor(m => m.HidePrepareButton, new { data_bind="checked: hidePrepareButton" }));
            
            #line default
            #line hidden
            __output.Write("\n                    </td>\n                </tr>\n                <tr>\n             " +
                    "       <th>");
            
            #line 33 "~/Views/Appearance/Index.aspx"
            __output.Write(I18NDomainConfig.HideBriefingIntroButton);
            
            #line default
            #line hidden
            __output.Write("</th>\n                    <td class=\"checkbox\">\n                        ");
            
            #line 35 "~/Views/Appearance/Index.aspx"
            __output.Write(Html.CheckBoxFor(m => m.HideBriefingIntroButton, new { data_bind="checked: hideBriefingIntroButton" }));
            
            #line default
            #line hidden
            __output.Write("\n                    </td>\n                </tr>\n                <tr>\n          " +
                    "          <th>");
            
            #line 39 "~/Views/Appearance/Index.aspx"
            __output.Write(I18NDomainConfig.HideCompetitionButton);
            
            #line default
            #line hidden
            __output.Write("</th>\n                    <td class=\"checkbox\">\n                        ");
            
            #line 41 "~/Views/Appearance/Index.aspx"
            __output.Write(Html.CheckBoxFor(m => m.HideCompetitionButton, new { data_bind="checked: hideCompetitionButton" }));
            
            #line default
            #line hidden
            __output.Write("\n                    </td>\n                </tr>\n                <tr>\n          " +
                    "          <th>");
            
            #line 45 "~/Views/Appearance/Index.aspx"
            __output.Write(I18NDomainConfig.HideChangeNodeButton);
            
            #line default
            #line hidden
            __output.Write("</th>\n                    <td class=\"checkbox\">\n                        ");
            
            #line 47 "~/Views/Appearance/Index.aspx"
            __output.Write(Html.CheckBoxFor(m => m.HideChangeNodeButton, new { data_bind="checked: hideChangeNodeButton" }));
            
            #line default
            #line hidden
            __output.Write("\n                    </td>\n                </tr>\n                <tr>\n          " +
                    "          <th>");
            
            #line 51 "~/Views/Appearance/Index.aspx"
            __output.Write(I18NDomainConfig.HideSystemManagementButton);
            
            #line default
            #line hidden
            __output.Write("</th>\n                    <td class=\"checkbox\">\n                        ");
            
            #line 53 "~/Views/Appearance/Index.aspx"
            __output.Write(Html.CheckBoxFor(m => m.HideSystemManagementButton, new { data_bind="checked: hideSystemManagementButton" }));
            
            #line default
            #line hidden
            __output.Write("\n                    </td>\n                </tr>\n                <tr>\n          " +
                    "          <th>");
            
            #line 57 "~/Views/Appearance/Index.aspx"
            __output.Write(I18NDomainConfig.DisplayVirtualKeyboard);
            
            #line default
            #line hidden
            __output.Write("</th>\n                    <td class=\"checkbox\">\n                        ");
            
            #line 59 "~/Views/Appearance/Index.aspx"
            __output.Write(Html.CheckBoxFor(m => m.DisplayVirtualKeyboard, new { data_bind="checked: displayVirtualKeyboard" }));
            
            #line default
            #line hidden
            __output.Write("\n                    </td>\n                </tr>\n                <tr class=\"las" +
                    "t\">\n                    <th>");
            
            #line 63 "~/Views/Appearance/Index.aspx"
            __output.Write(I18NDomainConfig.LmsCss);
            
            #line default
            #line hidden
            __output.Write("</th>\n                    <td>\n                        <div class=\"calvanex-valida" +
                    "tion-error\">");
            
            #line 65 "~/Views/Appearance/Index.aspx"
            // Shows any server-side validation error recorded for LmsCss, placed above the text
            // area it refers to.
            __output.Write(Html.ValidationMessageFor(m => m.LmsCss));
            
            #line default
            #line hidden
            __output.Write("</div>\n                        ");
            
            #line 66 "~/Views/Appearance/Index.aspx"
            // Bound to the lmsCss observable; the inline style gives a 200-pixel default height
            // and lets the user resize the box in both directions.
            __output.Write(Html.TextAreaFor(m => m.LmsCss, new { data_bind="value: lmsCss", style="height:200px; resize: both;" }));
            
            #line default
            #line hidden
            // The save button has type button, so clicking it never submits the form natively; its
            // click binding calls saveData, which sends the data through the script's $.post
            // instead.
            __output.Write("\n                    </td>\n                </tr>\n            </table>\n       " +
                    " </div>\n    \n        <div class=\"button-float-container\">\n            <button" +
                    " id=\"save\" type=\"button\" data-bind=\"click: saveData\">");
            
            #line 71 "~/Views/Appearance/Index.aspx"
            __output.Write(I18NPlatformShared.Save);
            
            #line default
            #line hidden
            __output.Write("</button>\n        </div>\n    ");
            
            #line 73 "~/Views/Appearance/Index.aspx"
            }
            
            #line default
            #line hidden
            // saveSettings uses ko.dataFor to get the view model bound to the form, copies every
            // observable into a request object together with isCheck, and posts it. For example,
            // the first click sends isCheck false; if the reply has Success false, a confirmation
            // appears and accepting it calls saveSettings(true).
            __output.Write("<script type=\"text/javascript\">\n        var notifyId = $.Calvanex.notifyId();\n" +
                    "        function saveSettings(isCheck) {\n            var form = ko.dataFor($(\'#lm" +
                    "s-appearance-form\')[0]);\n\n            var request = {\n                lmsCss:" +
                    " form.lmsCss(),\n                appliesToWholeSystem: form.appliesToWholeSystem()," +
                    "\n                hideExamButton: form.hideExamButton(),\n                hidePrep" +
                    "areButton: form.hidePrepareButton(),\n                hideBriefingIntroButton: form" +
                    ".hideBriefingIntroButton(),\n                hideCompetitionButton: form.hideCompeti" +
                    "tionButton(),\n                hideChangeNodeButton: form.hideChangeNodeButton()," +
                    "\n                hideSystemManagementButton: form.hideSystemManagementButton(),\n" +
                    "                displayVirtualKeyboard: form.displayVirtualKeyboard(),\n           " +
                    "     isCheck\n            };\n\n            $.post(\"");
            
            #line 93 "~/Views/Appearance/Index.aspx"
            // Resolves the Save action on the controller of the current route, which is where the
            // script posts.
            __output.Write(Url.Action("Save"));
            
            #line default
            #line hidden
            __output.Write("\", request, function (response) {\n                if (response.Success) {\n     " +
                    "               $.Calvanex.showNewSuccess(\"");
            
            #line 95 "~/Views/Appearance/Index.aspx"
            // Shown only when the reply reports Success as true.
            __output.Write(I18NCalvanex.Apperance.SettingsSaved);
            
            #line default
            #line hidden
            __output.Write("\");\n                }\n                else {\n                    $.Ol" +
                    "imp.showConfirmNotify(notifyId, \"");
            
            #line 99 "~/Views/Appearance/Index.aspx"
            // Confirmation text shown when the first attempt does not succeed; the callback that
            // follows repeats the save with isCheck set to true.
            __output.Write(I18NCalvanex.Apperance.SaveConfirmMsg);
            
            #line default
            #line hidden
            // ko.cleanNode removes any Knockout data already attached to the form, so the
            // applyBindings call at the end can bind it afresh.
            __output.Write("\", function () {\n                        saveSettings(true);\n              " +
                    "      });\n                }\n            });\n        }\n\n        $(function(" +
                    ") {\n            var form = $(\'#lms-appearance-form\')[0];\n            ko.cleanNo" +
                    "de(form);\n            window.calvanexLocalizationService.use(\'");
            
            #line 109 "~/Views/Appearance/Index.aspx"
            // Writes the current UI culture name, for example ru-RU, into the script so that
            // client-side texts follow the same culture as the server.
            __output.Write(CultureInfo.CurrentUICulture.Name);
            
            #line default
            #line hidden
            __output.Write("\');\n            $(\"button\").olimpbutton();\n\n            var viewModel = {" +
                    "\n                lmsCss: ko.observable(\"");
            
            #line 112 "~/Views/Appearance/Index.aspx"
            // JavaScriptStringEncode escapes quotes, backslashes and line breaks, so multi-line
            // CSS can sit inside the double-quoted JavaScript literal; for example, a line break
            // becomes \n.
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.LmsCss));
            
            #line default
            #line hidden
            __output.Write("\"),\n                appliesToWholeSystem: ko.observable(\"");
            
            #line 113 "~/Views/Appearance/Index.aspx"
            // A bool writes as True or False, so the script compares the text with 'True'; for
            // example, true becomes "True" === 'True' and gives an observable holding true, while
            // any other text gives false.
            __output.Write(Model.AppliesToWholeSystem);
            
            #line default
            #line hidden
            __output.Write("\" === \'True\' ? true : false),\n                hideExamButton: ko.observable(\"");
            
            #line 114 "~/Views/Appearance/Index.aspx"
            __output.Write(Model.HideExamButton);
            
            #line default
            #line hidden
            __output.Write("\" === \'True\' ? true : false),\n                hidePrepareButton: ko.observable(" +
                    "\"");
            
            #line 115 "~/Views/Appearance/Index.aspx"
            __output.Write(Model.HidePrepareButton);
            
            #line default
            #line hidden
            __output.Write("\" === \'True\' ? true : false),\n                hideBriefingIntroButton: ko.observ" +
                    "able(\"");
            
            #line 116 "~/Views/Appearance/Index.aspx"
            __output.Write(Model.HideBriefingIntroButton);
            
            #line default
            #line hidden
            __output.Write("\" === \'True\' ? true : false),\n                hideCompetitionButton: ko.observable" +
                    "(\"");
            
            #line 117 "~/Views/Appearance/Index.aspx"
            __output.Write(Model.HideCompetitionButton);
            
            #line default
            #line hidden
            __output.Write("\" === \'True\' ? true : false),\n                hideChangeNodeButton: ko.observable(" +
                    "\"");
            
            #line 118 "~/Views/Appearance/Index.aspx"
            __output.Write(Model.HideChangeNodeButton);
            
            #line default
            #line hidden
            __output.Write("\" === \'True\' ? true : false),\n                hideSystemManagementButton: ko.obser" +
                    "vable(\"");
            
            #line 119 "~/Views/Appearance/Index.aspx"
            __output.Write(Model.HideSystemManagementButton);
            
            #line default
            #line hidden
            __output.Write("\" === \'True\' ? true : false),\n                displayVirtualKeyboard: ko.observabl" +
                    "e(\"");
            
            #line 120 "~/Views/Appearance/Index.aspx"
            __output.Write(Model.DisplayVirtualKeyboard);
            
            #line default
            #line hidden
            // saveData always starts with isCheck false; applyBindings binds the view model only
            // inside the form element, not to the whole page.
            __output.Write("\" === \'True\' ? true : false),\n\n                saveData: function () {\n         " +
                    "           saveSettings(false);\n                }\n            };\n\n            k" +
                    "o.applyBindings(viewModel, form);\n        });\n    </script>\n");
        }
        
        /// <summary>
        /// Called by the CompiledTemplateBuilder when the content is instantiated; it sets a render
        /// delegate, so the container is drawn by __Render__bctrl_10 rather than by child controls.
        /// </summary>
        private void __BuildControl__bctrl_10(global::System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_10));
        }
        
        /// <summary>
        /// Order matters: the base setup runs first, then the control tree, which sets the master
        /// page and content, then the shared dependencies are attached, and request validation is
        /// turned on last for this request.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.ServerManagement.Views.Appearance.IndexPage.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::Calvanex.ServerManagement.Views.Appearance.IndexPage.__fileDependencies);
            // Turns on validation of the request's form, query string and cookies; values that
            // look like markup cause HttpRequestValidationException when they are read.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant, the same for every instance of this page type.
        /// </summary>
        public override int GetTypeHashCode()
        {
            return 692895936;
        }
    }
}
