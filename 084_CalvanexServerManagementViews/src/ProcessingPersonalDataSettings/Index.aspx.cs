/*
 * Renders the personal data processing settings page inside the ServerManagement master page. The
 * page has a form with fields for the policy URL, the confirmation text and the consent text, and
 * it saves them through an AJAX post instead of a full page submit. The constructor records the
 * file dependencies once per type, and FrameworkInitialize builds the control tree, which
 * registers a script template and a content template. The content template writes the form with
 * the id and data-bind attributes the script relies on. The script seeds Knockout observables from
 * the model values, binds them to that form and replaces its submit with a POST of the serialized
 * fields.
 */
namespace Calvanex.ServerManagement.Views.ProcessingPersonalDataSettings
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Calvanex.Core.Mvc;
    using Calvanex.ServerManagement.ViewModels;

    public class IndexPage : CalvanexViewPage<Calvanex.ServerManagement.ViewModels.ProcessingPersonalDataSettingsViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Guards the one-time setup of the shared dependency list in the constructor. The first
        /// instance sets it and nothing here resets it.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        private static int @__autoHandlers;
        
        /// <summary>
        /// Registers the Js and Content templates under names that must match placeholder IDs in
        /// the master page. A literal newline is added to the page itself between them.
        /// </summary>
        private void __BuildControlTree(Calvanex.ServerManagement.Views.ProcessingPersonalDataSettings.IndexPage __ctrl) {
            this.MasterPageFile = "/Views/Shared/ServerManagement.master";
            this.InitializeCulture();
            System.Web.UI.ITemplate @__template_Content__ctrl1 = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control42));
            this.AddContentTemplate("Calvanex_ServerManagement_Js", @__template_Content__ctrl1);
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            System.Web.UI.ITemplate @__template_Content__ctrl2 = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control43));
            this.AddContentTemplate("Calvanex_ServerManagement_Content", @__template_Content__ctrl2);
        }
        
        /// <summary>
        /// Writes the client script. Each model string is encoded as a quoted JavaScript literal
        /// and becomes the initial value of a Knockout observable, so a UrlPolicy of a"b appears as
        /// "a\"b". The observables are bound to the form. The form's submit is cancelled and
        /// replaced by an AJAX POST of form.serialize() to the form's action, and the returned
        /// response.saveMessage is shown as a success notice.
        /// </summary>
        private void __Render__control42(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
			__output.Write("\n    <script type=\"text/javascript\">\n        $(function () {\n            $(\"button\").olimpbutton(" +
                        ");\n\n");
			// The observable names UrlPolicy, ConfirmText and ConsentText must match the names
			// used in the data-bind attributes of the inputs written by the content template.
			__output.Write("\n            var viewModel = {\n                UrlPolicy: ko.observable(");
			
        #line 109 "webApp/Areas/ServerManagement/Views/ProcessingPersonalDataSettings/Index.aspx"
                                  __output.Write(System.Web.HttpUtility.JavaScriptStringEncode(this.Model.UrlPolicy, true));
            
        #line default
        #line hidden
			__output.Write("),\n                ConfirmText: ko.observable(");
			
        #line 110 "webApp/Areas/ServerManagement/Views/ProcessingPersonalDataSettings/Index.aspx"
                                     __output.Write(System.Web.HttpUtility.JavaScriptStringEncode(this.Model.ConfirmText, true));
            
        #line default
        #line hidden
			__output.Write("),\n                ConsentText: ko.observable(");
			
        #line 111 "webApp/Areas/ServerManagement/Views/ProcessingPersonalDataSettings/Index.aspx"
                                    __output.Write(System.Web.HttpUtility.JavaScriptStringEncode(this.Model.ConsentText, true));
            
        #line default
        #line hidden
			// The selector must match the id passed to BeginForm in the content template.
			// ko.applyBindings is scoped to that form element, and form.serialize() posts the
			// fields under the names the MVC helpers gave the inputs.
			__output.Write(")\n            }\n            var form = $(\"#processing-personal-data-settings-f" +
                        "orm\");\n            ko.applyBindings(viewModel, form[0]);\n\n            " +
                        "form.on(\'submit\', function (e) {\n                e.preventDefault();\n      " +
                        "          $.ajax({\n                    type: \"POST\",\n                 " +
                        "   url: form.attr(\'action\'),\n                    data: form.serialize(),\n   " +
                        "                 traditional: true,\n                    success: function " +
                        "(response) {\n                        $.Calvanex.showMessageNotify($.Calvanex.mess" +
                        "ageNotifyType.success, response.saveMessage);\n                    }\n      " +
                        "          });\n            });\n        });\n    </script>\n");
			
        }

        /// <summary>
        /// Attaches the script render method to the template's container control; the template
        /// builder registered in __BuildControlTree calls this.
        /// </summary>
        private void __BuildControl__control42(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control42));
        }
        
        /// <summary>
        /// Writes inline styles for the field containers, titles, inputs, placeholders and
        /// validation messages. It then turns on client validation and renders the heading and the
        /// form.
        /// </summary>
        private void __Render__control43(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
			__output.Write("\n     <style>\n        div.calvanex-processing-personal-data-settings-fields-con" +
                        "tainer {\n            height: auto;\n            margin-top: 0;\n            " +
                        "margin-right: 0;\n            padding-right: 0;\n            padding-bottom: 1" +
                        "0px;\n        }\n\n        div.calvanex-processing-personal-data-settings-field-ti" +
                        "tle {\n            font-family: Roboto;\n            font-size: 13px;\n           " +
                        " font-weight: normal;\n            font-stretch: normal;\n            font-styl" +
                        "e: normal;\n            line-height: 1.23;\n            letter-spacing: 0.13px" +
                        ";\n            text-align: left;\n            color: #585a5e;\n        }\n\n      " +
                        "  input.calvanex-processing-personal-data-settings-input {\n            width: 401px" +
                        ";\n            height: 36px;\n            margin: 4px 0 0;\n            border-rad" +
                        "ius: 6px;\n            border: solid 1px #90a4ae;\n            background-color: #fff;  " +
                        "          \n            font-size: 12px;\n            line-height: 1.33;\n          " +
                        "  font-family: Roboto;\n            font-weight: normal;\n            font-stre" +
                        "tch: normal;\n            font-style: normal;\n            line-height: 1.23;\n   " +
                        "         letter-spacing: 0.13px;\n            text-align: left;\n        }\n\n     " +
                        "   textarea.calvanex-processing-personal-data-settings-input {\n            width: 401p" +
                        "x;\n            height: 36px;\n            margin: 4px 0 0;\n            border-rad" +
                        "ius: 6px;\n            border: solid 1px #90a4ae;\n            background-color: #fff;" +
                        " \n            font-size: 12px;\n            line-height: 1.33;\n            font-" +
                        "family: Roboto;\n            font-weight: normal;\n            font-stretch: no" +
                        "rmal;\n            font-style: normal;\n            line-height: 1.23;\n            l" +
                        "etter-spacing: 0.13px;\n            text-align: left;\n        }\n\n        input::" +
                        "placeholder {\n\n            font-size: 12px;\n            line-height: 1.33;\n     " +
                        "       color: #90a4ae;\n            font-family: Roboto;\n            font-weig" +
                        "ht: normal;\n            font-stretch: normal;\n            font-style: normal" +
                        ";\n            line-height: 1.23;\n            letter-spacing: 0.13px;\n           " +
                        " text-align: left;\n        }\n\n        .calvanex-processing-personal-data-settings" +
                        "-form-input-error-title {\n            font-style: normal !important;\n        }" +
                        "\n\n        .calvanex-validation-error {\n            font-weight: normal;\n            " +
                        "font-size: 13px;\n        }\n     </style>\n    \n\n    ");
			
        #line 64 "webApp/Areas/ServerManagement/Views/ProcessingPersonalDataSettings/Index.aspx"
      // Turns on client-side validation for the helpers rendered after this call, so the UrlPolicy
      // validation message can also be filled in the browser.
      Html.EnableClientValidation();
            
        #line default
        #line hidden
			__output.Write("<h1>");
			
        #line 65 "webApp/Areas/ServerManagement/Views/ProcessingPersonalDataSettings/Index.aspx"
       __output.Write(Calvanex.I18N.Domain.Employee.ProcessingPersonalDataSettingsTitle);
            
        #line default
        #line hidden
			__output.Write("</h1>\n    ");
			
        #line 66 "webApp/Areas/ServerManagement/Views/ProcessingPersonalDataSettings/Index.aspx"
      // The form id is the hook the script uses to bind the view model and intercept submit. The
      // action and controller names still supply the URL that the AJAX post goes to, read from the
      // form's action attribute.
      using (Html.BeginForm("Save", "ProcessingPersonalDataSettings", FormMethod.Post, new { id = "processing-personal-data-settings-form", autocomplete = "off" })) 
            { 
            
        #line default
        #line hidden
			__output.Write("<div class=\"block\">\n            <div class=\"calvanex-processing-personal-data-s" +
                        "ettings-fields-container\">\n                   <div class=\"calvanex-processing-p" +
                        "ersonal-data-settings-field-title\">");
			
        #line 68 "webApp/Areas/ServerManagement/Views/ProcessingPersonalDataSettings/Index.aspx"
  __output.Write(Html.LabelFor(m => m.UrlPolicy));
            
        #line default
        #line hidden
			__output.Write("</div>\n                   ");
			
        #line 69 "webApp/Areas/ServerManagement/Views/ProcessingPersonalDataSettings/Index.aspx"
  // The anonymous data_bind property is written as a data-bind attribute, binding the input's
  // value to the UrlPolicy observable. The class applies the input style defined above.
  __output.Write(Html.TextBoxFor(m => m.UrlPolicy, new { @class = "calvanex-processing-personal-data-settings-input", data_bind = "value: UrlPolicy" }));
            
        #line default
        #line hidden
			__output.Write("\n                   <div class=\"calvanex-validation-error\">");
			
        #line 70 "webApp/Areas/ServerManagement/Views/ProcessingPersonalDataSettings/Index.aspx"
  // Only UrlPolicy gets a validation message element in this form.
  __output.Write(Html.ValidationMessageFor(m => m.UrlPolicy));
            
        #line default
        #line hidden
			__output.Write("</div>\n            </div>\n            <div class=\"calvanex-processing-personal-da" +
                        "ta-settings-fields-container\">\n                   <div class=\"calvanex-processin" +
                        "g-personal-data-settings-field-title\">");
			
        #line 73 "webApp/Areas/ServerManagement/Views/ProcessingPersonalDataSettings/Index.aspx"
  __output.Write(Html.LabelFor(m => m.ConfirmText));
            
        #line default
        #line hidden
			__output.Write("</div>\n                   <div>");
			
        #line 74 "webApp/Areas/ServerManagement/Views/ProcessingPersonalDataSettings/Index.aspx"
  // The placeholder shows the localized default confirmation text while the field is empty; a
  // placeholder is never posted as the field's value.
  __output.Write(Html.TextBoxFor(m => m.ConfirmText, new { @class = "calvanex-processing-personal-data-settings-input", data_bind = "value: ConfirmText", placeholder = @Calvanex.I18N.Domain.Employee.ProcessingPersonalDataConfirmedTextDefault }));
            
        #line default
        #line hidden
			__output.Write("\n                   </div>\n            </div>\n            <div class=\"olim" +
                        "p-processing-personal-data-settings-fields-container\">\n                   " +
                        "<div class=\"calvanex-processing-personal-data-settings-field-title\">");
			
        #line 77 "webApp/Areas/ServerManagement/Views/ProcessingPersonalDataSettings/Index.aspx"
  __output.Write(Html.LabelFor(m => m.ConsentText));
            
        #line default
        #line hidden
			__output.Write("</div>\n                   <div>");
			
        #line 78 "webApp/Areas/ServerManagement/Views/ProcessingPersonalDataSettings/Index.aspx"
  // Follows the same pattern as ConfirmText, with the localized default consent text as the
  // placeholder.
  __output.Write(Html.TextBoxFor(m => m.ConsentText, new { @class = "calvanex-processing-personal-data-settings-input", data_bind = "value: ConsentText", placeholder = @Calvanex.I18N.Domain.Employee.ProcessingPersonalDataConsentedTextDefault })); 
            
        #line default
        #line hidden
			// Clicking this submit button raises the form's submit event, which the script cancels
			// and replaces with the AJAX post.
			__output.Write("\n                   </div>\n            </div>\n            <br/>\n            <bu" +
                        "tton class=\"calvanex-button\" type=\"submit\">");
			
        #line 81 "webApp/Areas/ServerManagement/Views/ProcessingPersonalDataSettings/Index.aspx"
  __output.Write(Calvanex.I18N.PlatformShared.Save);
            
        #line default
        #line hidden
			__output.Write("</button>\n        </div>\n    ");
			
        #line 83 "webApp/Areas/ServerManagement/Views/ProcessingPersonalDataSettings/Index.aspx"
      }
            
        #line default
        #line hidden
			
        }

        /// <summary>
        /// Attaches the content render method to the template's container control; the template
        /// builder registered in __BuildControlTree calls this.
        /// </summary>
        private void __BuildControl__control43(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control43));
        }
        /// <summary>
        /// Runs the base setup, builds the control tree and adds the dependency list recorded by
        /// the constructor. It then turns on request validation for form, query and cookie values.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(Calvanex.ServerManagement.Views.ProcessingPersonalDataSettings.IndexPage.@__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(Calvanex.ServerManagement.Views.ProcessingPersonalDataSettings.IndexPage.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed number that identifies this page type to the page framework.
        /// </summary>
        public override int GetTypeHashCode() {
            return 140008001;
        }
        
        /// <summary>
        /// Every instance sets its app-relative path. Only the first builds the shared dependency
        /// list, which holds the master page and this view's own file.
        /// </summary>
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/ProcessingPersonalDataSettings/Index.aspx";
            if ((Calvanex.ServerManagement.Views.ProcessingPersonalDataSettings.IndexPage.@__initialized == false)) {
                string[] fileDependencies = new string[2];
                fileDependencies[0] = "/Views/Shared/ServerManagement.master";
                fileDependencies[1] = "~/Views/ProcessingPersonalDataSettings/Index.aspx";
                Calvanex.ServerManagement.Views.ProcessingPersonalDataSettings.IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                Calvanex.ServerManagement.Views.ProcessingPersonalDataSettings.IndexPage.@__initialized = true;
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
                return Calvanex.ServerManagement.Views.ProcessingPersonalDataSettings.IndexPage.@__autoHandlers;
            }
            set {
                Calvanex.ServerManagement.Views.ProcessingPersonalDataSettings.IndexPage.@__autoHandlers = value;
            }
        }
    }
}
