/*
 * Renders the study-flow selection step of authorization as a page bound to
 * SelectStudyFlowViewModel, filling two content placeholders of a master page. FrameworkInitialize
 * builds the control tree, which registers two template builders; each builder attaches a render
 * method that writes either the head (title, virtual-scroll extension, responsive CSS) or the body
 * (a POST form with hidden fields, a virtual-scroll list and inline script). In the browser the
 * script loads the list items by POST, keeps the submit button disabled until something is
 * selected, and copies the first selected item's id and name into the hidden fields before the
 * form posts. Static fields hold a file-dependency object that the first constructed instance
 * builds and every later instance reuses.
 */
using System.Web.Mvc.Html;
using Calvanex.UI.Helpers;

namespace Calvanex.Auth.Views.AuthUser {
    
    
    /// <summary>
    ///SelectStudyFlowPage
    ///</summary>
    public class SelectStudyFlowPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Auth.ViewModels.SelectStudyFlowViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by every instance of the page; the first constructor run sets it so
        /// the dependency list is built only once per type.
        /// </summary>
        private static System.Boolean @__initialized;

        /// <summary>
        /// Handed to SetStringResourcePointer with offset 0 in FrameworkInitialize; this class
        /// never assigns it.
        /// </summary>
        private static System.Object @__stringResource;

        /// <summary>
        /// Wrapped dependency object built from the master page path and this page's path;
        /// FrameworkInitialize registers it on each instance through AddWrappedFileDependencies.
        /// </summary>
        private static System.Object @__fileDependencies;
        
        /// <summary>
        /// Backing store for the AutoHandlers override; being static, a value set through any
        /// instance is seen by all instances.
        /// </summary>
        private static System.Int32 @__autoHandlers;
        
        /// <summary>
        ///SelectStudyFlowPage Constructor
        ///</summary>
        public SelectStudyFlowPage() {
            // Assigned on every construction, outside the one-time block, so each instance carries
            // its own app-relative path.
            this.AppRelativeVirtualPath = @"~/Views/AuthUser/SelectStudyFlow.aspx";
            // Only the first instance builds the dependency list; later instances skip straight
            // past and reuse the static result.
            if ((@__initialized == false)) {
                // The array has exactly two entries, filled in the next two lines.
                System.String[] _dependencies = new System.String[2];
                // Same master path that __BuildControlTree assigns to MasterPageFile; the two are
                // written separately and both change if the master moves.
                _dependencies[0] = @"/Views/Shared/AuthUser2.master";
                _dependencies[1] = @"~/Views/AuthUser/SelectStudyFlow.aspx";
                // The raw paths are wrapped once here; the wrapped object, not the string array,
                // is what AddWrappedFileDependencies later consumes.
                @__fileDependencies = this.GetWrappedFileDependencies(_dependencies);
                // Set only after the dependency field is stored, so an instance that sees true
                // reads an already assigned object.
                @__initialized = true;
            }
        }
        
        /// <summary>
        /// Overrides the base's obsolete AutoHandlers property, storing the value in the static
        /// field instead of per instance.
        /// </summary>
        [System.ObsoleteAttribute]
        protected override System.Int32 AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Exposes the current request's HttpApplication taken from Context.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Casts Context.Profile to DefaultProfile; a profile object of another type makes the cast
        /// throw InvalidCastException, while null passes through as null.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        
        private void @__BuildControlTree(global::Calvanex.Auth.Views.AuthUser.SelectStudyFlowPage @__ctrl) {
            // The master page must be set before the content templates are added. "Calvanex_Head"
            // and "Calvanex_Content" must match placeholder ids in that master, or the page fails.
            this.MasterPageFile = "/Views/Shared/AuthUser2.master";
            // Culture setup happens here, before either template renders, so the localized strings
            // and the CurrentUICulture name written later see whatever culture this call
            // establishes.
            this.InitializeCulture();

            // The head builder calls __BuildControl__bctrl_22, which attaches __Render__bctrl_22
            // as the placeholder's render method.
            @__ctrl.AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_22)));

            // The cast is needed because AddParsedSubObject is reached through the IParserAccessor
            // interface.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            
            // Body template wired the same way, through __BuildControl__bctrl_23 and
            // __Render__bctrl_23.
            @__ctrl.AddContentTemplate("Calvanex_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_23)));
        }
        
        /// <summary>
        /// Writes the head placeholder: sets the page title, requests the virtual-scroll extension,
        /// then writes one fixed style block; parameterContainer is not read.
        /// </summary>
        private void @__Render__bctrl_22(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");
            
            #line 7 ""
            // The title is assigned while the head content renders, using the localized
            // login-system title.
            this.Page.Title =  Calvanex.I18N.Calvanex.Auth.LoginSystemTitle; 
            
            #line default
            #line hidden
            
            #line 12 ""
            // Requested under the same name as the <virtual-scroll> element that the body template
            // writes.
            Platform.RenderExtensions("/virtual-scroll");

            #line default
            #line hidden
            // Breakpoints are max-width 961, 641, 429 and 321px, so narrower screens match several
            // blocks and the later rule wins at equal specificity; at 400px the 961, 641 and 429
            // blocks all apply, and the 429 block leaves the title at 26px and the search input at
            // 46px, while at 300px the 321 block brings them back to 20px and 36px. Below 961px
            // #auth-container's 1024px minimum width drops to 320px.
            @__output.Write("<style>\n        .virtual-scroll {\n            width: 100% !important;\n        }\n\n        #auth-container {\n            min-width: 1024px;\n        }\n\n        @media screen and (max-width: 961px) {\n            #auth-container {\n                min-width: 320px;\n            }\n            \n            #auth-container .row.align-items-center {\n                margin-left: 0;\n                margin-right: 0;\n            }\n\n            .col-8.px-0 {\n                height: 100%;\n                flex: none;\n                max-width: none;\n            }\n\n            .calvanex-auth-users-background {\n                height: calc(100% - 80px) !important;\n                background-image: url(/Content/Images/mobile_auth_background.png) !important;\n                background-size: 100% 100%;\n            }\n\n            .auth-form {\n                width: 396px;\n                flex-direction: column;\n                text-align: center;\n            }\n\n            .auth-header.row {\n                margin-right: 0;\n            }\n\n            .auth-form.row {\n                margin-right: auto;\n                margin-left: auto;\n            }\n\n            .calvanex-blue-back-to-main-button {\n                margin-top: -7px;\n                margin-left: -8px;\n            }\n\n            .calvanex-auth-by-select-root-container .auth-header.row {\n                margin-top: 24px;\n                margin-left: 16px;\n            }\n\n            .calvanex-auth-title {\n                font-family: Roboto;\n                font-size: 26px !important;\n                font-weight: bold;\n            }\n\n            .calvanex-auth-by-select-study-flow {\n                font-family: Roboto;\n                font-size: 20px !important;\n                font-weight: 500 !important;\n                color: #37475f;\n            }\n\n            .search-input {\n                height: 46px !important;\n                border-radius: 4px !important;\n            }\n\n            .search-icon {\n                top: 5px !important;\n            }\n\n            div.calvanex-auth-by-select-form-right-side {\n                height: 100%;\n                width: 100%;\n                margin-top: 29px;\n                background-color: inherit;\n                box-shadow: none;\n                border: none;\n            }\n\n            .login-button-container {\n                margin-top: 30px;\n                text-align: center;\n            }\n\n            button.calvanex-auth-by-select-study-flow-login-button {\n                width: 220px;\n                height: 50px;\n                font-size: 16px;\n            }\n\n            div.calvanex-auth-by-select-main-container {\n                margin-top: 0;\n                margin-left: 0;\n            }\n\n            div.calvanex-auth-by-select-study-flow-main-container {\n                margin-right: 0;\n            }\n\n            .login-button-container {\n                text-align: center;\n            }\n\n            button.calvanex-auth-by-select-group-login-button {\n                float: none;\n            }\n\n            button.calvanex-auth-by-select-study-flow-login-button {\n                float: none;\n            }\n\n            #calvanex-auth-by-select-study-flow-container {\n                height: 445px;\n                margin-top: 30px;\n                padding-top: 0;\n            }\n\n            .login-button-container .calvanex-auth-by-select-employee-login-button {\n                margin-top: 53px;\n            }\n\n            .col-hidden {\n                display: none;\n            }\n\n            .virtual-scroll-buttons > table > tr:first-child {\n                display: flex;\n                flex-direction: column;\n                align-items: flex-start;\n            }\n\n            .virtual-scroll-buttons .sorted-by {\n                margin-left: 0;\n                padding-left: 0;\n            }\n\n            .auth-form {\n                width: 100%;\n                padding-left: 16px;\n                padding-right: 16px;\n            }\n\n            #calvanex-auth-by-select-study-flow-container {\n                margin-top: 40px;    \n            }\n\n            .calvanex-auth-title {\n                font-size: 20px !important;\n            }\n\n            .calvanex-auth-by-select-study-flow {\n                font-size: 18px !important;\n                font-weight: 500 !important;\n            }\n            \n            .search-input {\n                height: 36px !important;\n                border-radius: 4px !important;\n            }\n\n            .search-icon {\n                top: 0 !important;\n            }\n\n            .login-button-container {\n                margin-top: 30px;\n                text-align: center;\n            }\n        }\n\n        @media screen and (max-width: 641px) {\n            .calvanex-auth-users-background {\n                height: calc(100% - 60px) !important;\n            }\n\n            .auth-form {\n                width: 288px;\n            }\n\n            #calvanex-auth-by-select-study-flow-container {\n                margin-top: 40px;    \n            }\n\n            .calvanex-auth-title {\n                font-size: 20px !important;\n            }\n\n            .calvanex-auth-by-select-study-flow {\n                font-size: 18px !important;\n                font-weight: 500 !important;\n            }\n            \n            .search-input {\n                height: 36px !important;\n                border-radius: 4px !important;\n            }\n\n            .search-icon {\n                top: 0 !important;\n            }\n\n            .login-button-container {\n                margin-top: 30px;\n                text-align: center;\n            }\n        }\n\n        @media screen and (max-width: 429px) {\n            .calvanex-auth-users-background {\n                height: calc(100% - 80px) !important;\n            }\n\n            .auth-form {\n                width: 100%;\n                padding-left: 16px;\n                padding-right: 16px;\n            }\n\n            #calvanex-auth-by-select-study-flow-container {\n                margin-top: 35px;    \n            }\n\n            .calvanex-auth-title {\n                font-size: 26px !important;\n            }\n\n            .calvanex-auth-by-select-study-flow {\n                font-size: 20px !important;\n                font-weight: 500 !important;\n            }\n            \n            .search-input {\n                height: 46px !important;\n                border-radius: 4px !important;\n            }\n\n            .search-icon {\n                top: 5px !important;\n            }\n\n            .login-button-container {\n                margin-top: 30px;\n                text-align: center;\n            }\n        }\n\n        @media screen and (max-width: 321px) {\n            .calvanex-auth-users-background {\n                height: calc(100% - 60px) !important;\n            }\n\n            .auth-form {\n                width: 100%;\n                padding-left: 16px;\n                padding-right: 16px;\n            }\n\n            #calvanex-auth-by-select-study-flow-container {\n                margin-top: 40px;    \n            }\n\n            .calvanex-auth-title {\n                font-size: 20px !important;\n            }\n\n            .calvanex-auth-by-select-study-flow {\n                font-size: 18px !important;\n                font-weight: 500 !important;\n            }\n    \n            .search-input {\n                height: 36px !important;\n                border-radius: 4px !important;\n            }\n\n            .search-icon {\n                top: 0 !important;\n            }\n\n            .login-button-container {\n                margin-top: 30px;\n                text-align: center;\n            }\n\n            button.calvanex-auth-by-select-study-flow-login-button {\n                width: 170px;\n                height: 36px;\n                font-size: 12px;\n            }\n        }\n    </style>\n");
        }

        /// <summary>
        /// Attaches a render delegate instead of adding child controls, so the head placeholder's
        /// output comes entirely from __Render__bctrl_22.
        /// </summary>
        private void @__BuildControl__bctrl_22(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_22));
        }
        
        /// <summary>
        /// Writes the body placeholder: the form with hidden fields, layout markup and inline
        /// script, then, after the form has closed, the optional keyboard partial.
        /// </summary>
        private void @__Render__bctrl_23(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");
            
            #line 348 ""
            // Switched on before BeginForm so the form it opens is created with client validation
            // enabled.
            Html.EnableClientValidation();

            #line default
            #line hidden
            
            #line 349 ""
            // Posts to SelectStudyFlow on Auth; the class attribute is also the selector the
            // inline script uses to hook the submit event, and disposing the form at the end of
            // the using block writes the closing tag after the script.
            using (Html.BeginForm("SelectStudyFlow", "Auth", System.Web.Mvc.FormMethod.Post, new { @class="calvanex-auth-users-background", autocomplete="off" })) {

            #line default
            #line hidden
                
                #line 350 ""
                // No value is passed, so the helper fills the field by looking up "returnUrl" in
                // model state, view data or the model; the script later compares this field's
                // value with "/Prepare" and "/Exam".
                __output.Write(Html.Hidden("returnUrl"));

                #line default
                #line hidden
                @__output.Write("\n        ");
                
                #line 351 ""
                // The id is fixed to "StudyFlowId" because the submit handler selects it by that
                // id and writes the chosen item's id into it just before the post.
                __output.Write(Html.HiddenFor(m => m.StudyFlowId, new { id = "StudyFlowId" }));

                #line default
                #line hidden
                @__output.Write("\n        ");
                
                #line 352 ""
                // Fixed id "StudyFlowName" for the same reason; it receives the chosen item's
                // name.
                __output.Write(Html.HiddenFor(m => m.StudyFlowName, new { id = "StudyFlowName" }));

                #line default
                #line hidden
                // Layout markup begins; the header link leads back to "/" and is labelled with the
                // localized mode-selection text.
                @__output.Write("\n\n        <div id=\"auth-container\" class=\"container-fluid h-100 px-0\">\n            <div class=\"row align-items-center h-100 w-100\">\n                <div class=\"col-1 col-xl-2 px-0\"></div>\n                <div class=\"col-10 col-xl-8 px-0\">\n                    <div class=\"container-fluid px-0 calvanex-auth-by-select-root-container\">\n                        <div class=\"auth-header row\">\n                            <a href=\"/\" class=\"calvanex-blue-back-to-main-button\">\n                                <span>");
                
                #line 360 ""
                __output.Write( Calvanex.I18N.Calvanex.Auth.ToModeSelection);

                #line default
                #line hidden
                // The left column's icon and title start empty and are filled only by the script;
                // the col-hidden class hides this column below 961px.
                @__output.Write("</span>\n                            </a>\n                        </div>\n                        <div class=\"auth-form row\">\n                            <div class=\"col-auto px-0 col-hidden\">\n                                <div class=\"calvanex-auth-by-select-form-left-side\">\n                                    <div class=\"calvanex-auth-by-select-learning-container\">\n                                        <div id=\"learning-icon\"></div>\n                                        <span id=\"learning-title\" class=\"calvanex-learning-container-title\"></span>\n                                    </div>\n                                </div>\n                            </div>\n                            <div class=\"col px-0 calvanex-auth-by-select-col-right-side\">\n                                <div class=\"calvanex-auth-by-select-form-right-side\">\n                                    <div class=\"calvanex-auth-by-select-main-container\">\n                                        <div class=\"calvanex-auth-by-select-study-flow-main-container\">\n                                            <div class=\"calvanex-auth-title\">");
                
                #line 378 ""
                __output.Write( Calvanex.I18N.Calvanex.Auth.Authorization);

                #line default
                #line hidden
                @__output.Write("</div>\n                                        \n                                            <div class=\"calvanex-auth-by-select-study-flow\">");
                
                #line 380 ""
                // Localized prompt asking the user to pick a study flow.
                __output.Write( Calvanex.I18N.Calvanex.Auth.RegistrationStudyFlowSelect);

                #line default
                #line hidden
                // The list is rendered with search on, checkboxes off and a height of 332; it
                // carries no items here, because the script loads them after the page is ready.
                @__output.Write("</div>\n                                        \n                                            <div id=\"calvanex-auth-by-select-study-flow-container\" class=\"calvanex-auth-by-select-study-flow-container\">\n                                                <virtual-scroll id=\"study-flow-virtual-list\" \r\n                                                                search=\"true\"\r\n                                                                level-button=\"false\"\r\n                                                                show-selected-checkbox=\"false\"\r\n                                                                checkbox=\"false\"\r\n                                                                height=\"332\"\r\n                                                                locale=\"");
                
                #line 388 ""
                // Writes the current UI culture name, such as en-US, into the list's locale
                // attribute.
                __output.Write(System.Globalization.CultureInfo.CurrentUICulture.Name);

                #line default
                #line hidden
                // The submit button is enabled in the markup; the ready handler disables it until
                // a selection exists.
                @__output.Write("\">\n                                                </virtual-scroll>\n                                            </div>\n                                            <div class=\"login-button-container\">\n                                                <button class=\"calvanex-auth-by-select-study-flow-login-button auth-submit-button\" type=\"submit\">");
                
                #line 391 ""
                __output.Write( Calvanex.I18N.Calvanex.Auth.Continue);

                #line default
                #line hidden
                // Only the exact returnUrl values "/Prepare" and "/Exam" fill the left panel; any
                // other value, including empty, leaves the icon and title blank.
                @__output.Write("</button>\n                                            </div>\n                                        </div>\n                                    </div>\n                                </div>\n                            </div>\n                        </div>\n                    </div>\n                </div>\n                <div class=\"col-2 px-0\"></div>\n            </div>\n        </div>\n\n        <script>\n            $(function () {\n                if ($('#returnUrl').val() === '/Prepare') {\n                    $('#learning-title').append('");
                
                #line 403 ""
                __output.Write( Calvanex.I18N.Calvanex.Auth.PreparationMode);

                #line default
                #line hidden
                // The exam branch adds the exam icon class and the localized exam-mode title.
                @__output.Write("');\n                    $('#learning-icon').addClass('calvanex-preparation-icon');\n                } else if ($('#returnUrl').val() === '/Exam') {\n                    $('#learning-title').append('");
                
                #line 406 ""
                __output.Write( Calvanex.I18N.Calvanex.Auth.ExamMode);

                #line default
                #line hidden
                // Items come from an empty-body POST and are assigned to the element's items
                // property in the callback. On submit with no selection the post is cancelled and
                // an alert shown; otherwise only selected[0] is copied, so with several selected
                // items the rest are ignored.
                @__output.Write("');\n                    $('#learning-icon').addClass('calvanex-exam-icon');\n                }\n\n                var vsFilterView = $('#study-flow-virtual-list')[0];\n\n                $.post('/Admin/GroupsTreeData/GetScrollExamStudyFlows', {}, function (response) {\n                    vsFilterView.items = response;\n                });\n\n                $('form.calvanex-auth-users-background').on('submit', function (e) {\n                    var studyFlowsVirtualList = $('#study-flow-virtual-list')[0];\n                    var selected = studyFlowsVirtualList.selected;\n\n                    if (selected.length === 0) {\n                        e.preventDefault();\n                        alert('");
                
                #line 419 ""
                // Localized message for the alert raised when the form is submitted with nothing
                // selected.
                __output.Write( Calvanex.I18N.Calvanex.Auth.ChooseGroup);

                #line default
                #line hidden
                // The changeSelected event's detail is the array of selected items: a non-empty
                // array enables the button and an empty one disables it again. $('button') matches
                // every button element in the document when the ready handler runs, not only the
                // submit button.
                @__output.Write("');\n                        return;\n                    }\n\n                    $(\"#StudyFlowId\").val(selected[0].id);\n                    $(\"#StudyFlowName\").val(selected[0].name);\n                });\n\n                disableButton($('button'));\n\n                var studyFlowsVirtualList = $('#study-flow-virtual-list')[0];\n                studyFlowsVirtualList.addEventListener('changeSelected', function(e) {\n                    var button = $('button');\n                    var selected = e.detail;\n\n                    if (selected.length > 0)\n                        button.removeClass('calvanex-modern-button-disabled').attr(\"disabled\", false);\n                    else\n                        disableButton(button);\n                });\n            });\n\n            function disableButton(button) {\n                button.addClass('calvanex-modern-button-disabled').attr(\"disabled\", true);\n            }\n        </script>    \n    ");
                
                #line 451 ""
            }

            #line default
            #line hidden
            
            #line 452 ""
            // Evaluated after the using block has closed, so the keyboard partial lands outside
            // the form and appears only when the model flag is true.
            if (Model.DisplayVirtualKeyboard)
            {
                
            #line default
            #line hidden
            
            #line 454 ""
                // Resolved through the usual MVC view lookup under the name "AuthKeyboard" and
                // written straight into the response.
                Html.RenderPartial("AuthKeyboard");

            #line default
            #line hidden
            
            #line 455 ""
            }

            #line default
            #line hidden
        }

        /// <summary>
        /// Same pattern as __BuildControl__bctrl_22, attaching __Render__bctrl_23 to the body
        /// placeholder.
        /// </summary>
        private void @__BuildControl__bctrl_23(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_23));
        }
        
        #region Web Form Designer generated code
        /// <summary>
        /// The order matters: base setup first, then the string resource pointer, then the control
        /// tree with its master page and templates, then the dependencies, and finally request
        /// input validation.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points the page at the static string resource with offset 0.
            this.SetStringResourcePointer(@__stringResource, 0);
            // The page builds its own tree, acting both as builder and as the control receiving
            // the templates.
            this.@__BuildControlTree(this);
            // Registers the shared dependency object that the first constructor stored, on every
            // instance.
            this.AddWrappedFileDependencies(@__fileDependencies);
            ((System.Web.UI.Page)(this)).Request.ValidateInput();
        }
        #endregion
        
        /// <summary>
        /// Returns the same fixed constant on every call and for every instance of this page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1637591528;
        }
    }
}
