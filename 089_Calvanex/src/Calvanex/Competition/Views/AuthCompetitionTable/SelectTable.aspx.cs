/*
 * Renders a sign-in page on which a user picks a competition table and enters its password, driven
 * by a SelectTableViewModel. The first instance records the page and its master as file
 * dependencies in static fields. FrameworkInitialize then builds the control tree, which binds
 * four templates to the master page's placeholders: title, script includes, main content and
 * styles. The main content render writes a form that posts to SelectTable on AuthCompetitionTable
 * and switches between a table lookup box and an already-chosen table depending on IsAuthOnTable.
 * It also emits client script that gates the continue button, validates the form, optionally
 * refreshes a local cache before submitting, and wires chart links by competition type.
 */
#pragma warning disable 1591

namespace Calvanex.Competition.Views.AuthCompetitionTable {
    
    
    /// <summary>
    /// Because the base is typed on SelectTableViewModel, Model exposes that view model.
    /// IRequiresSessionState is a marker interface that gives the request read/write session
    /// access.
    /// </summary>
    public class SelectTablePage : global::Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Competition.ViewModels.SelectTableViewModel>, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance. It makes the dependency list in the
        /// constructor get built by the first construction only.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;

        /// <summary>
        /// Built once in the constructor, then attached to each instance in FrameworkInitialize.
        /// This ties the page to both its master page and its own markup file.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Static backing store for AutoHandlers, so a value set through one instance is seen by
        /// all of them.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Sets the app-relative path on every instance. Only the first construction builds the
        /// two-entry dependency array: the master page first, then this page.
        /// </summary>
        public SelectTablePage() {
            this.AppRelativeVirtualPath = "~/Views/AuthCompetitionTable/SelectTable.aspx";
            if ((global::Calvanex.Competition.Views.AuthCompetitionTable.SelectTablePage.@__initialized == false)) {
                global::System.String[] dependencies;
                dependencies = new global::System.String[2];
                // This must name the same master page that __BuildControlTree assigns to
                // MasterPageFile.
                dependencies[0] = "/Views/Shared/AuthUser2.master";
                dependencies[1] = "~/Views/AuthCompetitionTable/SelectTable.aspx";
                global::Calvanex.Competition.Views.AuthCompetitionTable.SelectTablePage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::Calvanex.Competition.Views.AuthCompetitionTable.SelectTablePage.@__initialized = true;
            }
        }
        
        /// <summary>
        /// The getter and setter go straight to the static field rather than to per-instance state.
        /// </summary>
        [global::System.ObsoleteAttribute()]
        protected override int @AutoHandlers {
            get {
                return global::Calvanex.Competition.Views.AuthCompetitionTable.SelectTablePage.@__autoHandlers;
            }
            set {
                global::Calvanex.Competition.Views.AuthCompetitionTable.SelectTablePage.@__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.@Context.@ApplicationInstance;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the current profile is not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.@Context.@Profile));
            }
        }
        
        /// <summary>
        /// Sets the master page first so the content templates have placeholders to bind to. Each
        /// template is registered by placeholder name, and each name must match an ID in the master
        /// page. The literal whitespace between them is added as parsed children.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.Competition.Views.AuthCompetitionTable.SelectTablePage @__ctrl) {
            this.MasterPageFile = "/Views/Shared/AuthUser2.master";
            // Runs before any template renders, so culture set here applies to the localized
            // resource strings the render methods read later.
            this.InitializeCulture();
            @__ctrl.AddContentTemplate("Calvanex_Head", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl_Content1)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            @__ctrl.AddContentTemplate("Calvanex_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl_Content3)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            @__ctrl.AddContentTemplate("Calvanex_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl_Content2)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            // Unlike the other three templates, the styles template adds a fixed literal and has
            // no render delegate, because its block has no model-dependent parts.
            @__ctrl.AddContentTemplate("Calvanex_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_2)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t"));
        }

        /// <summary>
        /// Writes the head's title element from the localized table-page title.
        /// </summary>
        private void @__Render_Content1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\n    <title>");
            @__w.Write(global::Calvanex.I18N.Calvanex.AuthCompetitionTable.AuthTablePageTitle);
            @__w.Write("</title>\n");
        }
        
        /// <summary>
        /// Replaces the placeholder's normal child rendering with Render_Content1, so that method
        /// alone produces its output.
        /// </summary>
        private void @__BuildControl_Content1(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render_Content1));
        }

        private void @__Render_Content3(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\n    ");
            // The script bundle is included only for training material or sync competitions. The
            // same condition later gates the client calls to
            // updateLocalCacheIfNeededAndRedirectTo, so the two checks must change together.
            if (this.Model.IsTrainingMaterial
                        || this.Model.CompetitionType == global::Calvanex.Domain.LearningCenter.Entities.CompetitionType.SyncCompetition) {
                global::Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/competition/sync/cache/js");
            }
        }

        private void @__BuildControl_Content3(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render_Content3));
        }

        /// <summary>
        /// Writes the error banner, the form and the page script. Its branches depend on
        /// IsAuthOnTable, IsTrainingMaterial and CompetitionType.
        /// </summary>
        private void @__Render_Content2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\n    ");
            // JavaScriptStringEncode with true adds the surrounding double quotes and escapes the
            // content. A message such as Say "hi" becomes the literal "Say \"hi\"", so it can be
            // passed as the first argument of showNewError.
            if (!string.IsNullOrEmpty(this.Model.ErrorMessage)) {
                @__w.Write("<script type=\"text/javascript\">\n            $.Calvanex.showNewError(");
                @__w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(this.Model.ErrorMessage, true));
                @__w.Write(", null, true);\n        </script>\n    ");
            }
            // Called before the form helpers so the inputs rendered inside the form carry client
            // validation metadata. The form.validate() and form.valid() calls in the click handler
            // rely on it.
            this.Html.EnableClientValidation();
            // Disposing the returned form writes the closing form tag, so everything inside this
            // using block lands in the form. The script finds the form through the id
            // competition-auth-form.
            using (global::System.Web.Mvc.Html.FormExtensions.BeginForm(this.Html, "SelectTable", "AuthCompetitionTable", global::System.Web.Mvc.FormMethod.Post, new { id = "competition-auth-form", @class = "calvanex-auth-users-background", autocomplete = "off" })) {
                // Hidden looks up its value by name. returnUrl round-trips through the post, and
                // the LogOut link also reads returnUrl from ViewData.
                @__w.Write(global::System.Web.Mvc.Html.InputExtensions.Hidden(this.Html, "returnUrl"));
                @__w.Write("\n        ");
                @__w.Write(global::System.Web.Mvc.Html.InputExtensions.Hidden(this.Html, "IsAuthOnTable"));
                @__w.Write("\n        ");
                // When the user is already authorised on a table, the visible TableString textbox
                // is not rendered, so TableString is posted from this hidden field instead. Only
                // one of the two is ever emitted, which avoids a duplicate field name.
                if (this.Model.IsAuthOnTable) {
                    @__w.Write(global::System.Web.Mvc.Html.InputExtensions.Hidden(this.Html, "TableString"));
                    @__w.Write("\n        ");
                }
                @__w.Write("<div class=\"container h-100\">\n            <div class=\"row align-items-center h-100\">\n                <div class=\"container calvanex-auth-users-container\">\n                    <div class=\"row\">\n                        <a href=\"/\" class=\"calvanex-blue-back-to-main-button\">\n                            <span>");
                @__w.Write(global::Calvanex.I18N.Calvanex.Auth.ToModeSelection);
                @__w.Write("</span>\n                        </a>\n                    </div>\n                    <div class=\"row\">\n                        <div class=\"col-auto px-0\">\n                            <div class=\"calvanex-auth-users-form-left-side\">\n                                <div class=\"calvanex-learning-container\">\n                                    <div id=\"learning-icon\"></div>\n                                    <span id=\"learning-title\" class=\"calvanex-learning-container-title\"></span>\n                                </div>\n                            </div>\n                        </div>\n                        <div class=\"col-auto px-0\">\n                            <div id=\"trapTab\" class=\"calvanex-auth-users-form-right-side\">\n                                <div class=\"calvanex-auth-users-form-main\">\n                                    <div class=\"calvanex-auth-title\">");
                @__w.Write(global::Calvanex.I18N.Calvanex.AuthCompetitionTable.AuthCompetition);
                @__w.Write("</div>\n                                    <div class=\"calvanex-auth-competition-login-container\">\n                                        <div class=\"calvanex-auth-users-form-login-title\">");
                @__w.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.TableString));
                @__w.Write("</div>\n                                        ");
                // Not yet authorised: the textbox gets the id dropdown-users, which the script
                // turns into a combobox. tabindex -1 keeps the raw input out of tab order, and its
                // validation message is rendered only in this branch.
                if (!this.Model.IsAuthOnTable) {
                    @__w.Write("<div id=\"dropdown-container\" style=\"width:400px\">\n                                            ");
                    @__w.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, m => m.TableString, new { id = "dropdown-users", tabindex = "-1" }));
                    @__w.Write("\n                                        </div>\n                                        <div class=\"calvanex-auth-users-form-input-error-title\">");
                    @__w.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, m => m.TableString));
                    @__w.Write("</div>\n                                        ");
                }
                else {
                    // Authorised branch: shows the chosen table's name as fixed text. Model.Table
                    // must be non-null here, and it is used again for the LogOut link's id.
                    @__w.Write("<div style=\"width:400px\">\n                                            <strong>");
                    @__w.Write(this.Model.Table.Name);
                    @__w.Write("</strong>\n                                        </div>\n                                        ");
                }
                @__w.Write("</div>\n                            \n                                    <div class=\"calvanex-auth-competition-password-container\">\n                                        <div class=\"calvanex-auth-users-form-password-title\">");
                @__w.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.Password));
                @__w.Write("</div>\n                                        ");
                // A dictionary is used instead of an anonymous object because disabled is added
                // only in the authorised case. oninput calls userChange, which is defined in the
                // script below.
                global::System.Collections.Generic.Dictionary<global::System.String, global::System.Object> htmlAttributes;
                htmlAttributes = new global::System.Collections.Generic.Dictionary<global::System.String, global::System.Object>();
                htmlAttributes.Add("type", "password");
                htmlAttributes.Add("class", "calvanex-auth-users-form-password-input");
                htmlAttributes.Add("oninput", "userChange()");
                htmlAttributes.Add("placeholder", global::Calvanex.I18N.Calvanex.Auth.TypePassword);
                htmlAttributes.Add("required", "required");
                // Browsers do not submit disabled inputs, so in the authorised state Password is
                // not part of the post.
                if (this.Model.IsAuthOnTable) {
                    htmlAttributes.Add("disabled", "disabled");
                }
                @__w.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, m => m.Password, htmlAttributes));
                @__w.Write("\n                                        <i id=\"calvanex-password-eye\" class=\"calvanex-password-eye-icon\"></i>\n                                        <div id=\"password-error\" class=\"calvanex-auth-users-form-input-error-title\">");
                @__w.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, m => m.Password));
                @__w.Write("</div>\n                                    </div>\n\n                                    <div class=\"calvanex-auth-competition-button-container\">\n                                        <button type=\"button\" \r\n                                                id=\"continue-button\" \r\n                                                class=\"");
                // The active and disabled class names here are the same pair that
                // continueButtonDisabled swaps in script, so renaming one requires changing both.
                // An authorised user starts with an enabled button; otherwise it stays disabled
                // until userChange enables it.
                @__w.Write(this.Model.IsAuthOnTable ? "competition-active-button" : "calvanex-modern-button-disabled");
                @__w.Write(" competition-auth-button\" \r\n                                                ");
                // Writes nothing when authorised, or the disabled attribute otherwise, keeping the
                // attribute in step with the class chosen just above.
                @__w.Write(this.Model.IsAuthOnTable ? string.Empty : "disabled='disabled'");
                @__w.Write(" \r\n                                                tabindex=\"0\">\n                                            ");
                @__w.Write(global::Calvanex.I18N.Calvanex.AuthCompetitionTable.Continue);
                @__w.Write("\n                                        </button>\n                                        ");
                if (this.Model.IsAuthOnTable) {
                    // Offered only when authorised. It passes the current table's Id and the
                    // returnUrl from ViewData to the LogOut action.
                    @__w.Write(global::System.Web.Mvc.Html.LinkExtensions.ActionLink(this.Html, global::Calvanex.I18N.Calvanex.AuthCompetitionTable.LogOut, "LogOut", new { id = this.Model.Table.Id, returnUrl = this.ViewData["returnUrl"] }, new { id = "logout-button", tabindex = "0", @class = "btn calvanex-btn competition-logout-button" }));
                    @__w.Write("\n                                        ");
                }
                @__w.Write("</div>\n\n                                    <div class=\"calvanex-auth-title competition-demo-info\">");
                @__w.Write(global::Calvanex.I18N.Calvanex.AuthCompetitionTable.DemoInfo);
                @__w.Write("</div>\n                                    <div class=\"competition-demo-buttons-container\">\n                                        ");
                // The chart link depends on the type. Default goes to CompetitionChart.
                // SyncCompetition goes to SyncAnswerCompetitionChart and also adds the demo-table
                // button. ExamCompetition goes to ExamCompetitionChart under the separate id
                // exam-chart-button. Any other type gets no link.
                if (this.Model.CompetitionType == global::Calvanex.Domain.LearningCenter.Entities.CompetitionType.Default) {
                    @__w.Write(global::System.Web.Mvc.Html.LinkExtensions.ActionLink(this.Html, global::Calvanex.I18N.Calvanex.AuthCompetitionTable.Diagram, "Index", new { controller = "CompetitionChart" }, new { id = "chart-button", tabindex = "0", @class = "btn calvanex-btn competition-diagram-button" }));
                    @__w.Write("\n                                        ");
                }
                else if (this.Model.CompetitionType == global::Calvanex.Domain.LearningCenter.Entities.CompetitionType.SyncCompetition) {
                    @__w.Write(global::System.Web.Mvc.Html.LinkExtensions.ActionLink(this.Html, global::Calvanex.I18N.Calvanex.AuthCompetitionTable.Diagram, "Index", new { controller = "SyncAnswerCompetitionChart" }, new { id = "chart-button", tabindex = "0", @class = "btn calvanex-btn competition-diagram-button" }));
                    @__w.Write("\n                                            <button type=\"button\" id=\"demo-table-button\" class=\"calvanex-modern-button calvanex-button\">");
                    @__w.Write(global::Calvanex.I18N.Calvanex.AuthCompetitionTable.DemoTableBtn);
                    @__w.Write("</button>\n                                        ");
                }
                else if (this.Model.CompetitionType == global::Calvanex.Domain.LearningCenter.Entities.CompetitionType.ExamCompetition) {
                    @__w.Write(global::System.Web.Mvc.Html.LinkExtensions.ActionLink(this.Html, global::Calvanex.I18N.Calvanex.AuthCompetitionTable.Diagram, "Index", new { controller = "ExamCompetitionChart" }, new { id = "exam-chart-button", tabindex = "0", @class = "btn calvanex-btn competition-diagram-button" }));
                    @__w.Write("\n                                        ");
                }
                @__w.Write("</div>\n                                </div>\n                            </div>\n                        </div>\n                    </div>\n                </div>\n            </div>\n        </div>\n     ");
            }
            // Runs on document ready. It fills the left panel's title with the localized
            // competition-mode text and adds the icon class.
            @__w.Write("<script>\n        $(function () {\n            $('#learning-title').append('");
            @__w.Write(global::Calvanex.I18N.Calvanex.Auth.CompetitionMode);
            @__w.Write("');\n            $('#learning-icon').addClass('calvanex-competition-icon');\n\n            ");
            // For every non-exam type this posts to HasRegistredPlayer on CompetitionChart. When
            // the reply's hasResult is false, #chart-button is greyed and made unclickable. Exam
            // links use a different id, so they are never touched, and types with no link match
            // nothing.
            if ((this.@Model.@CompetitionType != global::Calvanex.Domain.LearningCenter.Entities.CompetitionType.ExamCompetition)) {
                @__w.Write("\n                $.post(\"");
                @__w.Write(this.@Url.Action("HasRegistredPlayer", "CompetitionChart"));
                @__w.Write("\", function (data) {\n                    if (!data.hasResult) {\n                        $('#chart-button').addClass('calvanex-modern-button-disabled');\n                        $('#chart-button').css({ pointerEvents: \"none\" });\n                    }\n                });\n            ");
            }
            // Declares the URLs the cache helper takes: cache info, cached JSON, the redirect back
            // with returnUrl after sign-in, and the Competition splash used on errors. They are
            // declared only under the same condition that loads the bundle.
            if (((this.@Model.@IsTrainingMaterial == true) 
                        || (this.@Model.@CompetitionType == global::Calvanex.Domain.LearningCenter.Entities.CompetitionType.SyncCompetition))) {
                @__w.Write("\n                var casheInfoUrl = '");
                @__w.Write(this.@Url.Action("SyncCompetitionCasheInfo", "AuthCompetitionTable"));
                @__w.Write("',\n                    getCasheUrl = '");
                // Url.Action with only an action name resolves against the controller serving this
                // request. GetCachedJson and LookupTableName therefore belong to that controller.
                @__w.Write(this.@Url.Action("GetCachedJson"));
                @__w.Write("',\n                    gameTableUrl = '");
                @__w.Write(this.@Url.Action("RedirectAuthorizedBack", new { returnUrl = this.@ViewData["returnUrl"] }));
                @__w.Write("',\n                    errorUrl = '");
                @__w.Write(this.@Url.Action("Splash", "Competition"));
                @__w.Write("';\n\n                ");
                // Sync only: the demo-table button refreshes the local cache and then goes to the
                // SyncAnswerCompetition splash, using the same helper and URLs as the continue
                // path.
                if ((this.@Model.@CompetitionType == global::Calvanex.Domain.LearningCenter.Entities.CompetitionType.SyncCompetition)) {
                    @__w.Write("\n                    var demoTableUrl = '");
                    @__w.Write(this.@Url.Action("Splash", "SyncAnswerCompetition"));
                    @__w.Write("';\n            \n                    $('#demo-table-button').on('click', function () {\n                        updateLocalCacheIfNeededAndRedirectTo(demoTableUrl, casheInfoUrl, getCasheUrl, errorUrl, null);\n                    });\n                ");
                }
            }
            // The click handler cancels the default action so submission happens only after the
            // checks below.
            @__w.Write("\n\n            var form = $(\"#competition-auth-form\").closeAutocompleteScrollHandler();\n            $('#continue-button').on('click', function (e) {\n                e.preventDefault();\n\n                ");
            // Without table authorisation, the text typed into the combobox is copied into
            // #dropdown-users. The typed table name is then what gets validated and posted as
            // TableString.
            if ((this.@Model.@IsAuthOnTable == false)) {
                @__w.Write("\n                    var user = $('#dropdown-users').data('ui-combobox').textBox.val();\n                    $(\"#dropdown-users\").val(user);\n                ");
            }
            // Validation runs first; an invalid form stops the handler before any cache work or
            // submit.
            @__w.Write("\n\n                form.validate();\n                var isFormValid = form.valid();\n\n                if (!isFormValid)\n                    return;\n\n                ");
            // Cache path: the form is submitted only after the promise from
            // updateLocalCacheIfNeededAndRedirectTo resolves. The password is then cleared and the
            // button disabled again. Other cases submit at once and only clear the password.
            if (((this.@Model.@IsTrainingMaterial == true) 
                        || (this.@Model.@CompetitionType == global::Calvanex.Domain.LearningCenter.Entities.CompetitionType.SyncCompetition))) {
                @__w.Write("\n                    updateLocalCacheIfNeededAndRedirectTo(gameTableUrl, casheInfoUrl, getCasheUrl, errorUrl, null)\n                        .then(function () {\n                            form.submit();\n                            resetPassword();\n                            continueButtonDisabled(true);\n                        });\n                ");
            }
            else {
                @__w.Write("\n                    form.submit();\n                    resetPassword();\n                ");
            }
            // The eye icon shows the password as plain text while pressed (mousedown or
            // touchstart). Releasing it, or moving the mouse off it, restores the masked type. The
            // combobox fetches suggestions by posting the typed term as filter to LookupTableName
            // and handing the reply to jQuery UI's response callback.
            @__w.Write("\n            });\n\n            $(\"#calvanex-password-eye\").mousedown(function () {\n                $(\"#Password\").attr(\"type\", \"text\");\n            });\n\n            $(\"#calvanex-password-eye\").mouseup(function () {\n                $(\"#Password\").attr(\"type\", \"password\");\n            });\n\n            $(\"#calvanex-password-eye\").mouseout(function () {\n                $(\"#Password\").attr(\"type\", \"password\");\n            });\n\n            $(\"#calvanex-password-eye\").on('touchstart', function () {\n                $(\"#Password\").attr(\"type\", \"text\");\n            });\n\n            $(\"#calvanex-password-eye\").on('touchend', function () {\n                $(\"#Password\").attr(\"type\", \"password\");\n            });\n\n            $('#dropdown-users').combobox({\n                source: function(request, response) {\n                    $.post('");
            @__w.Write(this.@Url.Action("LookupTableName"));
            // userChange enables the button only when a table is chosen or typed and the password
            // field is non-empty. For example, table "T1" with an empty password stays disabled,
            // and so does a value of '0' with an empty inner input. resetPassword clears the
            // form's Password element by name. continueButtonDisabled swaps the two classes and
            // sets the disabled property.
            @__w.Write("', { filter: request.term }, response);\n                },\n                autocompleteWithValue: true,\n                alternativeView: true,\n                change: userChange,\n                focusedOnCreate: true\n            }).on('input', userChange);\n\n            $('#dropdown-container table input').on('input', function () { userChange(); });\n\n            $.Calvanex.captureTabKey($('#trapTab'));\n        });\n\n        function userChange() {\n            if (($('#dropdown-users').val() !== '0' || $('#dropdown-container table input').val() != '')\n                && $('.calvanex-auth-users-form-password-input').val()) {\n                continueButtonDisabled(false);\n            } else {\n                continueButtonDisabled(true);\n            }\n        }\n\n        function resetPassword() {\n            var form = $(\"#competition-auth-form\")[0];\n            form.Password.value = '';\n        }\n\n        function continueButtonDisabled(disabled) {\n            var continueButton = $('.competition-auth-button');\n            if (disabled) {\n                continueButton.removeClass('competition-active-button');\n                continueButton.addClass('calvanex-modern-button-disabled');\n                continueButton.prop('disabled', disabled);\n                return;\n            }\n            continueButton.removeClass('calvanex-modern-button-disabled');\n            continueButton.addClass('competition-active-button');\n            continueButton.prop('disabled', disabled);\n        }\n    </script>\n");
        }
        
        /// <summary>
        /// Same pattern as the title template: the main placeholder's output comes only from
        /// Render_Content2.
        /// </summary>
        private void @__BuildControl_Content2(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render_Content2));
        }

        /// <summary>
        /// Adds the fixed style block. Its selectors target ids and classes written by
        /// Render_Content2, such as chart-button, demo-table-button, exam-chart-button and
        /// competition-auth-button.
        /// </summary>
        private void @__BuildControl__bctrl_2(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    <style>\n        #chart-button, #demo-table-button {\n            position: relative;\n            float: right;\n            margin: 20px 32px 0 0;\n        }\n\n        #chart-button {\n            width: 157px;\n            margin-left: auto;\n        }\n\n        #demo-table-button {\n            width: 275px;\n            height: 36px;\n            border-radius: 6px;\n            background-color: #2d89dc;\n            font-size: 12px;\n            font-weight: normal;\n            line-height: 1.67;\n            font-family: Roboto;\n            letter-spacing: 0.24px;\n            color: #fff;\n            border: 0;\n            position: relative;\n            float: right;\n            text-transform: uppercase;\n        }\n\n        .competition-active-button {\n            background-color: var(--color-bg-primary);\n            color: #fff;\n            border: 0;\n        }\n\n        .competition-active-button:hover:not([disabled]) {\n            background-color: var(--color-bg-primary--hover);\n        }\n\n        .competition-active-button:focus:not([disabled]),\n        .competition-active-button:focus-visible:not([disabled]) {\n            background-color: var(--color-bg-primary--focus);\n            outline: none;\n        }\n\n        #exam-chart-button:hover {\n            background-color: var(--color-bg-primary--hover) !important;\n        }\n\n        #exam-chart-button:focus,\n        #exam-chart-button:focus-visible {\n            background-color: var(--color-bg-primary--focus) !important;\n        }\n\n        .competition-auth-button {\n            margin: 30px 32px 0 0;\n            width: 157px;\n            height: 36px;\n            border-radius: 6px;\n            font-size: 12px;\n            font-weight: normal;\n            line-height: 1.67;\n            letter-spacing: 0.24px;\n            position: relative;\n            text-transform: uppercase;\n        }\n\n        #dropdown-container {\n            margin: 7px 0 0;\n        }\n\n        .competition-demo-buttons-container{\n            display:flex;\n        }\n\n        .calvanex-auth-users-form-password-input {\n\t        border-radius: 4px;\n        }\n\n        .calvanex-auth-competition-button-container {\n            text-align: end;\n            align-items: end;\n        }\n\n        .competition-logout-button {\n            margin: 30px 32px 0 0 !important;\n            width: 157px !important;\n            height: 36px !important;\n            border-radius: 6px;\n            font-size: 12px;\n            font-weight: normal;\n            line-height: 1.67;\n            letter-spacing: 0.24px;\n            position: relative;\n            float: right;\n            text-transform: uppercase;\n        }\n\n        .competition-diagram-button {\n            position: absolute !important;\n        }\n\n        .competition-demo-info {\n            margin-top: 40px;\n        }\n\n        .calvanex-auth-users-form-password-input:focus {\n            border: solid 1px var(--color-border-primary--focus) !important;\n        }\n\n    </style>\n"));
        }

        /// <summary>
        /// Order matters. The base setup runs first, then the string resource pointer, then the
        /// control tree (which needs the master page and templates). File dependencies are attached
        /// after that, and request validation is switched on last. ValidateInput makes later reads
        /// of form, query string or cookie values throw on input ASP.NET considers dangerous.
        /// </summary>
        protected override void @FrameworkInitialize() {
            base.FrameworkInitialize();
            base.@SetStringResourcePointer(global::Calvanex.Competition.Views.AuthCompetitionTable.SelectTablePage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            base.@AddWrappedFileDependencies(global::Calvanex.Competition.Views.AuthCompetitionTable.SelectTablePage.@__fileDependencies);
            this.@Request.@ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed number, so every instance reports the same type identity to the page
        /// framework.
        /// </summary>
        public override int @GetTypeHashCode() {
            return 1960475589;
        }
        
        /// <summary>
        /// Declaring an explicit static constructor, even an empty one, removes the beforefieldinit
        /// flag from the type, so static initialization runs on first access to the type.
        /// </summary>
        static SelectTablePage() {
        }
    }
}

#pragma warning restore 1591
