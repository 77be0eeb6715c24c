using System.Web.Mvc;
using System.Web.Mvc.Html;
using Calvanex.UI.Helpers;

namespace Calvanex.Profile.Views.ExamSettings {
    /// <summary>
    /// IndexPage
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Profile.ViewModels.ExamSettingsViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        private static bool __initialized;

        private static object @__stringResource;

        private static object @__fileDependencies;

        private static int __autoHandlers;

        /// <summary>
        /// IndexPage.IndexPage
        /// </summary>
        public IndexPage() {
            #line hidden
            this.AppRelativeVirtualPath = "~/Views/ExamSettings/Index.aspx";
            if ((global::Calvanex.Profile.Views.ExamSettings.IndexPage.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Profile.master";
                dependencies[1] = "~/Views/ExamSettings/Index.aspx";
                global::Calvanex.Profile.Views.ExamSettings.IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::Calvanex.Profile.Views.ExamSettings.IndexPage.@__initialized = true;
            }
        }
        
        /// <summary>
        /// IndexPage.__BuildControlTree
        /// </summary>
        /// <param name="@__ctrl">The @__ctrl.</param>
        private void __BuildControlTree(global::Calvanex.Profile.Views.ExamSettings.IndexPage @__ctrl) {
            this.MasterPageFile = "/Views/Shared/Profile.master";
            #line 1 "~/Views/ExamSettings/Index.aspx"

            this.InitializeCulture();

            #line default
            #line hidden
            this.AddContentTemplate("Calvanex_Profile_Js", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl_Content2));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Profile_Content", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl_Content4));
        }
        
        /// <summary>
        /// IndexPage.__Render_Content2
        /// </summary>
        /// <param name="@__output">The @__output.</param>
        /// <param name="parameterContainer">The parameter container.</param>
        private void __Render_Content2(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");
            
            #line 20 "~/Views/ExamSettings/Index.aspx"
            #pragma warning disable 612, 618
            Html.EnableClientValidation();
            
            #line default
            #line hidden
            Platform.RenderExtensions("/calvanex/profile/examSettings/js"); @__output.Write("<calvanex-modal-confirm\r\n        id=\"modalRemoveExamSettingsConfirmWrapper\"\r\n        modal-id=\"modalRemoveExamSettingsConfirm\"\r\n        message=\"");
            
            #line 22 "~/Views/ExamSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Profile.RemoveExamSettingsConfirmSettings);
            
            #line default
            #line hidden
            @__output.Write("\"\r\n        optional-message=\"");
            
            #line 23 "~/Views/ExamSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.PlatformShared.ConfirmAction);
            
            #line default
            #line hidden
            @__output.Write("\"\r\n        locale=\"");
            
            #line 24 "~/Views/ExamSettings/Index.aspx"
            @__output.Write(System.Globalization.CultureInfo.CurrentUICulture.Name);
            
            #line default
            #line hidden
            @__output.Write("\"\r\n        cancel-button-title=\"");
            
            #line 25 "~/Views/ExamSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.PlatformShared.Back);
            
            #line default
            #line hidden
            @__output.Write("\"\r\n        confirm-button-title=\"");
            
            #line 26 "~/Views/ExamSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.PlatformShared.Delete);
            
            #line default
            #line hidden
            @__output.Write("\">\n    </calvanex-modal-confirm>\n\n    <script type=\"text/javascript\" src=\"/Scripts/Calvanex.Profile.ExamSettings.js\"></script>\n    <script type=\"text/javascript\">\n        $(function () {\n            $.i18n.loadNamespace(\"Calvanex.Profile.I18N\", function() {\n                var viewModel = new ExamSettingsViewModel(");
            
            #line 33 "~/Views/ExamSettings/Index.aspx"
            @__output.Write(Model.ExamSettingsString);
            
            #line default
            #line hidden
            @__output.Write(", ");
            
            #line 33 "~/Views/ExamSettings/Index.aspx"
            @__output.Write(Model.ExamSettingsId);
            
            #line default
            #line hidden
            @__output.Write(");\n                ko.applyBindings(viewModel, $(\"#exam-settings-block\")[0]);\n                viewModel.currentExamSettingsId.subscribe(function() {\n                    $(\"#switch-exam-settings-form\").submit();\n                });\n\n                $(\"#exam-settings-edit-dialog\").olimpsyncformdialog({ title: \"");
            
            #line 38 "~/Views/ExamSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.ExamSettings.Name);
            
            #line default
            #line hidden
            @__output.Write("\" });\n                $(\"#current-exam-settings\").combobox();\n            });\n        });\n    </script>\n    \n    <script type=\"text/javascript\">\n        $(function () {\n            ");
            
            #line 45 "~/Views/ExamSettings/Index.aspx"
            if (Model.SaveSuccess.GetValueOrDefault()) {
                
            #line default
            #line hidden
            @__output.Write("\n                $.Calvanex.showNewSuccess(");
            
            #line 47 "~/Views/ExamSettings/Index.aspx"
            @__output.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(Model.Message, true));
            
            #line default
            #line hidden
            @__output.Write(", null, true);\n            ");
            
            #line 48 "~/Views/ExamSettings/Index.aspx"
            }
            else if (!string.IsNullOrWhiteSpace(Model.Message)) {
            
            #line default
            #line hidden
            @__output.Write("\n                $.Calvanex.showNewError(");
            
            #line 50 "~/Views/ExamSettings/Index.aspx"
            @__output.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(Model.Message, true));
            
            #line default
            #line hidden
            @__output.Write(", null, true);\n            ");
            
            #line 51 "~/Views/ExamSettings/Index.aspx"
            }
            
            #line default
            #line hidden
            @__output.Write("\n        });\n    </script>\n    \n");
        }

        /// <summary>
        /// IndexPage.__BuildControl_Content2
        /// </summary>
        /// <param name="@__ctrl">The @__ctrl.</param>
        private void __BuildControl_Content2(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render_Content2));
        }
        
        /// <summary>
        /// IndexPage.__Render_Content4
        /// </summary>
        /// <param name="@__output">The @__output.</param>
        /// <param name="parameterContainer">The parameter container.</param>
        private void __Render_Content4(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    <h1>");
            
            #line 84 "~/Views/ExamSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.ExamSettings.ExamSettingsSelection);
            
            #line default
            #line hidden
            @__output.Write("</h1>\n\n    <div id=\"exam-settings-block\">\n        ");
            
            #line 87 "~/Views/ExamSettings/Index.aspx"
            using (Html.BeginForm("DeleteExamSettings", "ExamSettings", FormMethod.Post, new { id="delete-exam-settings-form", autocomplete = "off" })) {
            
            #line default
            #line hidden
            
            #line 88 "~/Views/ExamSettings/Index.aspx"
            @__output.Write(Html.HiddenFor(m => m.ExamSettingsId,
                new { data_bind = "value: currentExamSettingsId" }));
            
            #line default
            #line hidden
            @__output.Write("\n        ");
            
            #line 89 "~/Views/ExamSettings/Index.aspx"
}
            
            #line default
            #line hidden
            
            #line 90 "~/Views/ExamSettings/Index.aspx"
            using (Html.BeginForm("Index", "ExamSettings", FormMethod.Get, new { id="switch-exam-settings-form", style="block", autocomplete = "off" })) {
            
            #line default
            #line hidden
            
            #line 91 "~/Views/ExamSettings/Index.aspx"
            @__output.Write(Html.HiddenFor(m => m.ExamSettingsId,
                new { data_bind = "value: currentExamSettingsId" }));
            
            #line default
            #line hidden
            @__output.Write("\n\n            <table class=\"form-table\">\n                <tr class=\"first last\">\n                    <th><label>");
            
            #line 94 "~/Views/ExamSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.ExamSettings.ChooseExamSettings);
            
            #line default
            #line hidden
            @__output.Write(":</label></th>\n                    <td>\n                        <table class=\"inplace-wrapper\">\n                            <tr>\n                                <td>\n                                    <select id=\"current-exam-settings\" data-bind=\"\r\n                                        options: examSettings, \r\n                                        optionsText: 'Name',\r\n                                        value: currentExamSettings\">\n                                    </select>\n                                </td>\n                                <td style=\"width: 1px;\">\n                                    <a data-bind=\"click: addExamSettings\"\r\n                                        href=\"#\" \r\n                                        class=\"action icon icon-add\" \r\n                                        style=\"margin-left:10px;\" \r\n                                        title=\"");
            
            #line 106 "~/Views/ExamSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.ExamSettings.AddNewExamSettings);
            
            #line default
            #line hidden
            @__output.Write("\">\n                                    </a>\n                                </td>\n                                <td style=\"width: 1px;\">\n                                    <a data-bind=\"click: renameExamSettings, attr: { 'class': renameExamSettingsClass }\"\r\n                                        href=\"#\" \r\n                                        style=\"margin-left:10px;\" \r\n                                        title=\"");
            
            #line 112 "~/Views/ExamSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.ExamSettings.RenameExamSettings);
            
            #line default
            #line hidden
            @__output.Write("\">\n                                    </a>\n                                </td>\n                                <td style=\"width: 1px;\">\n                                    <a data-bind=\"click: deleteExamSettings, attr: { 'class': deleteExamSettingsClass }\"\r\n                                        href=\"#\" \r\n                                        style=\"margin-left:10px;\" \r\n                                        title=\"");
            
            #line 118 "~/Views/ExamSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.ExamSettings.DeleteExamSettings);
            
            #line default
            #line hidden
            @__output.Write("\">\n                                    </a>\n                                </td>\n                            </tr>\n                        </table>\n                    </td>\n                </tr>\n            </table>\n        ");
            
            #line 127 "~/Views/ExamSettings/Index.aspx"
}
            
            #line default
            #line hidden
            @__output.Write("<div id =\"exam-settings-edit-dialog\" style=\"display:none;\">\n            ");
            
            #line 128 "~/Views/ExamSettings/Index.aspx"
            Html.RenderPartial("EditExamSettings"); 
            
            #line default
            #line hidden
            @__output.Write("</div>  \n    </div>          \n        \n    ");
            
            #line 131 "~/Views/ExamSettings/Index.aspx"
            if (Model.ExamSettings != null) {
            
            #line default
            #line hidden
            @__output.Write("<div id=\"exam-settings-manage-block\">        \n            ");
            
            #line 132 "~/Views/ExamSettings/Index.aspx"
            using (Html.BeginForm("EditExamSettings", "ExamSettings", FormMethod.Post, new { id="exam-settings-form", autocomplete = "off" })) {
            
            #line default
            #line hidden
            @__output.Write("<div id=\"exam-settings-params\">\t\n                    ");
            
            #line 133 "~/Views/ExamSettings/Index.aspx"
            Html.RenderPartial("ExamSettingsForm", new Calvanex.Profile.ViewModels.ExamSettingsFormViewModel
                {
                    ExamSettings = Model.ExamSettings,
                    ExamTimeLimit = Model.ExamTimeLimit,
                    QuestionTimeLimit = Model.QuestionTimeLimit,
                    AllowProctoring = Model.AllowProctoring
                }); 
            
            #line default
            #line hidden
            @__output.Write("</div>\n            ");
            
            #line 140 "~/Views/ExamSettings/Index.aspx"
}
            
            #line default
            #line hidden
            @__output.Write("</div>\n    ");
            
            #line 141 "~/Views/ExamSettings/Index.aspx"
}
            
            #line default
            #line hidden
        }

        /// <summary>
        /// IndexPage.__BuildControl_Content4
        /// </summary>
        /// <param name="@__ctrl">The @__ctrl.</param>
        private void __BuildControl_Content4(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render_Content4));
        }
        
        /// <summary>
        /// IndexPage.FrameworkInitialize
        /// </summary>
        #pragma warning disable 1591
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Profile.Views.ExamSettings.IndexPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::Calvanex.Profile.Views.ExamSettings.IndexPage.@__fileDependencies);
            this.Request.ValidateInput();
        }

        /// <summary>
        /// IndexPage.GetTypeHashCode
        /// </summary>
        /// <returns>
        /// The result.
        /// </returns>
        public override int GetTypeHashCode() {
            return 1126569809;
        }

        /// <summary>
        /// IndexPage.AutoHandlers
        /// </summary>
        [global::System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Profile.Views.ExamSettings.IndexPage.@__autoHandlers;
            }
            set {
                global::Calvanex.Profile.Views.ExamSettings.IndexPage.@__autoHandlers = value;
            }
        }

        /// <summary>
        /// IndexPage.ApplicationInstance
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// IndexPage.Profile
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        #pragma warning restore 1591
    }
}
