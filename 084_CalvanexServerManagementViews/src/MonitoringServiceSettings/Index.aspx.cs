/*
 * Renders the monitoring service settings page inside the ServerManagement master page. The page
 * has a form with one checkbox that posts the profile-results monitoring flag, and a script that
 * wires an extra button to an AJAX call and shows the outcome of the last save. The constructor
 * records the file dependencies once per type. FrameworkInitialize then builds the control tree,
 * which registers two content templates whose build methods attach the render methods that write
 * the markup. The script part reads SaveSuccess and SaveMessage from the model, and the content
 * part reads IsProfileResultsMonitoringActive.
 */
namespace Calvanex.ServerManagement.Views.MonitoringServiceSettings
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Calvanex.Core.Mvc;
    using Calvanex.ServerManagement.ViewModels;

    public class IndexPage : CalvanexViewPage<Calvanex.ServerManagement.ViewModels.MonitoringServiceSettingsViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Set by the first constructed instance, so the dependency list is built only once per
        /// type and shared by all later requests.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        private static int @__autoHandlers;
        
        /// <summary>
        /// Sets the master page before adding the content templates. The names
        /// "Calvanex_ServerManagement_Js" and "Calvanex_ServerManagement_Content" must match
        /// placeholder IDs in that master page.
        /// </summary>
        private void __BuildControlTree(Calvanex.ServerManagement.Views.MonitoringServiceSettings.IndexPage __ctrl) {
            this.MasterPageFile = "/Views/Shared/ServerManagement.master";
            this.InitializeCulture();
            System.Web.UI.ITemplate @__template_Content__ctrl1 = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control39));
            this.AddContentTemplate("Calvanex_ServerManagement_Js", @__template_Content__ctrl1);
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            System.Web.UI.ITemplate @__template_Content__ctrl2 = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control40));
            this.AddContentTemplate("Calvanex_ServerManagement_Content", @__template_Content__ctrl2);
        }
        
        /// <summary>
        /// Writes the page script. Every button gets the olimpbutton widget. The activator button
        /// issues a GET to UpdateProfileResultMonitoringState and shows response.message as a
        /// success or an error, depending on response.success. The script then shows the result of
        /// the last save once, on page load.
        /// </summary>
        private void __Render__control39(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
			__output.Write("\n    <script type=\"text/javascript\">\n        $(function () {\n            $(\"button\").olimpbutton(" +
                        ");\n            $(\"#activator-profile-results-monitoring\").on(\'click\', function () {\n                $.get(\"");
			
        #line 9 "webApp/Areas/ServerManagement/Views/MonitoringServiceSettings/Index.aspx"
      __output.Write(this.Url.Action("UpdateProfileResultMonitoringState","MonitoringServiceSettings"));
            
        #line default
        #line hidden
			__output.Write("\", null, function (response) {\n                    (response.success ? $.Calvanex.sho" +
                        "wNewSuccess : $.Calvanex.showNewError)(response.message);\n                });\n    " +
                        "        });\n\n        ");
			
        #line 14 "webApp/Areas/ServerManagement/Views/MonitoringServiceSettings/Index.aspx"
      // GetValueOrDefault turns a null SaveSuccess into false. For example, SaveSuccess null with
      // SaveMessage "Failed" shows an error, while SaveSuccess null with a blank message shows
      // nothing.
      if (this.Model.SaveSuccess.GetValueOrDefault())
            { 
            
        #line default
        #line hidden
			__output.Write("\n            $.Calvanex.showNewSuccess(");
			
        #line 15 "webApp/Areas/ServerManagement/Views/MonitoringServiceSettings/Index.aspx"
      // Encodes the message with surrounding double quotes, so it lands in the script as a
      // JavaScript string literal rather than raw text.
      __output.Write(System.Web.HttpUtility.JavaScriptStringEncode(this.Model.SaveMessage, true));
            
        #line default
        #line hidden
			__output.Write(", null, true);\n        ");
			
        #line 16 "webApp/Areas/ServerManagement/Views/MonitoringServiceSettings/Index.aspx"
      }
        else if (!string.IsNullOrWhiteSpace(this.Model.SaveMessage))
            { 
            
        #line default
        #line hidden
			__output.Write("\n            $.Calvanex.showNewError(");
			
        #line 18 "webApp/Areas/ServerManagement/Views/MonitoringServiceSettings/Index.aspx"
      __output.Write(System.Web.HttpUtility.JavaScriptStringEncode(this.Model.SaveMessage, true));
            
        #line default
        #line hidden
			__output.Write(", null, true);\n        ");
			
        #line 19 "webApp/Areas/ServerManagement/Views/MonitoringServiceSettings/Index.aspx"
      }
            
        #line default
        #line hidden
			__output.Write("\n        });\n    </script>\n");
			
        }

        /// <summary>
        /// Attaches the script render method to the template's container control; the template
        /// builder registered in __BuildControlTree calls this.
        /// </summary>
        private void __BuildControl__control39(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control39));
        }
        
        /// <summary>
        /// Writes the localized heading and the settings form, which posts to
        /// SaveMonitoringServiceSettings with browser autocomplete turned off.
        /// </summary>
        private void __Render__control40(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
			__output.Write("\n    <h1>");
			
        #line 25 "webApp/Areas/ServerManagement/Views/MonitoringServiceSettings/Index.aspx"
      __output.Write(Calvanex.I18N.Calvanex.MonitoringServiceSettings.MonitoringServiceSettingsTitle);
            
        #line default
        #line hidden
			__output.Write("</h1>\n\n    ");
			
        #line 27 "webApp/Areas/ServerManagement/Views/MonitoringServiceSettings/Index.aspx"
      // Disposing the form helper at the end of the using block writes the closing form tag, so
      // both buttons stay inside the form.
      using (Html.BeginForm("SaveMonitoringServiceSettings", "MonitoringServiceSettings", FormMethod.Post, new { autocomplete = "off" })) 
            { 
            
        #line default
        #line hidden
			__output.Write("<div class=\"block\">\n            <table class=\"form-table\">\n                <tr class=\"f" +
                        "irst last\">\n                    <th>\n                        <div>");
			
        #line 31 "webApp/Areas/ServerManagement/Views/MonitoringServiceSettings/Index.aspx"
  // CheckBoxFor also emits a hidden false input, so an unchecked box still posts a value for
  // IsProfileResultsMonitoringActive.
  __output.Write(Html.CheckBoxFor(m => m.IsProfileResultsMonitoringActive));
            
        #line default
        #line hidden
			__output.Write("</div>\n                    </th>\n                    <td>");
			
        #line 33 "webApp/Areas/ServerManagement/Views/MonitoringServiceSettings/Index.aspx"
  __output.Write(Html.LabelFor(m => m.IsProfileResultsMonitoringActive));
            
        #line default
        #line hidden
			__output.Write("</td>\n                </tr>\n            </table>\n            <br/>\n            <bu" +
                        "tton class=\"calvanex-button\" type=\"submit\">");
			
        #line 37 "webApp/Areas/ServerManagement/Views/MonitoringServiceSettings/Index.aspx"
  __output.Write(Calvanex.I18N.PlatformShared.Save);
            
        #line default
        #line hidden
			// This button is of type button, so it does not submit the form. Its click is handled
			// by the GET in the script template, and its id must match the selector used there.
			__output.Write("</button>\n            <button id=\"activator-profile-results-monitoring\" class=" +
                        "\"calvanex-button\" type=\"button\">");
			
        #line 38 "webApp/Areas/ServerManagement/Views/MonitoringServiceSettings/Index.aspx"
  __output.Write(Calvanex.I18N.Calvanex.MonitoringServiceSettings.ActivatorProfileButton);
            
        #line default
        #line hidden
			__output.Write("</button>\n        </div>\n    ");
			
        #line 40 "webApp/Areas/ServerManagement/Views/MonitoringServiceSettings/Index.aspx"
      }
            
        #line default
        #line hidden
			
        }

        private void __BuildControl__control40(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control40));
        }
        /// <summary>
        /// Runs the base setup first, then builds the control tree and registers the file
        /// dependencies recorded by the constructor. Finally it turns on request validation, so
        /// form, query and cookie values are checked when read.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(Calvanex.ServerManagement.Views.MonitoringServiceSettings.IndexPage.@__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(Calvanex.ServerManagement.Views.MonitoringServiceSettings.IndexPage.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed number that identifies this page type to the page framework.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1319097076;
        }
        
        /// <summary>
        /// Every instance sets its app-relative path. Only the first builds the shared dependency
        /// list, which holds the master page and this view's own file.
        /// </summary>
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/MonitoringServiceSettings/Index.aspx";
            if ((Calvanex.ServerManagement.Views.MonitoringServiceSettings.IndexPage.@__initialized == false)) {
                string[] fileDependencies = new string[2];
                fileDependencies[0] = "/Views/Shared/ServerManagement.master";
                fileDependencies[1] = "~/Views/MonitoringServiceSettings/Index.aspx";
                Calvanex.ServerManagement.Views.MonitoringServiceSettings.IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                Calvanex.ServerManagement.Views.MonitoringServiceSettings.IndexPage.@__initialized = true;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Casts the context profile to DefaultProfile; this throws an InvalidCastException if the
        /// configured profile is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Backed by a static field, so a value set through one instance is seen by every instance
        /// of this page.
        /// </summary>
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return Calvanex.ServerManagement.Views.MonitoringServiceSettings.IndexPage.@__autoHandlers;
            }
            set {
                Calvanex.ServerManagement.Views.MonitoringServiceSettings.IndexPage.@__autoHandlers = value;
            }
        }
    }
}
