/*
 * Renders the About page of the server management UI as a table of version, license, activation
 * and host details from the view model, then a table of occupied user slots, then inline script
 * that toggles both sections. The constructor records the page's virtual path and, for the first
 * instance in the AppDomain only, its file dependencies on the markup and the master page.
 * FrameworkInitialize builds the control tree. It sets the master page and registers two content
 * templates, "Calvanex_Head" and "Calvanex_Content", whose builders install render delegates that
 * write HTML straight to the output. Which rows appear is decided by the model's ShowServerInfo,
 * ShowClientInfo, trial, subscription, god-mode and activation-state values, and most fields are
 * read after casting the model to AboutModel.
 */
namespace Calvanex.ServerManagement.Views.About {
    using Calvanex.Core;
    using Calvanex.Core.Mvc;
    using Calvanex.I18N;
    using Calvanex.ServerManagement.ViewModels;
    using Calvanex.UI.Helpers;
    using System;
    using System.Web;
    
    
    /// <summary>
    ///Класс представления IndexPage
    ///</summary>
    public class IndexPage : CalvanexViewPage<AboutViewModel>, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by all instances in the AppDomain. It is set after the first
        /// constructor run, and later instances then reuse the dependency object already stored in
        /// the static field.
        /// </summary>
        private static bool @__initialized;

        public IndexPage() {
            // Identifies the page by its app-relative virtual path, which the runtime uses for
            // this page's requests.
            this.AppRelativeVirtualPath = "~/Views/About/Index.aspx";
            if ((@__initialized == false)) {
                // Wraps the master page path and the page's own path into one dependency object
                // kept in a static field. FrameworkInitialize attaches that object to every
                // instance, so the wrapping happens only once.
                @__fileDependencies = GetWrappedFileDependencies(new string[] {
                        "/Views/Shared/SimpleLayout.master",
                        "~/Views/About/Index.aspx"});
                @__initialized = true;
            }
        }

        /// <summary>
        ///Вспомогательный метод, обеспечивающий совместимость производительности
        ///</summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            // The setter writes a static field, so a value set through any instance is seen by
            // every instance.
            set {
                @__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                // The cast reads the application object of the current request's context, so it
                // needs a live Context.
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // An explicit cast: if the configured profile object is not a DefaultProfile,
                // reading this property throws InvalidCastException.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        #region Buider methods
        
        /// <summary>
        ///Вспомогательный метод для создания дерева элементов управления
        ///</summary>
        private void @__BuildControlTree(IndexPage @__ctrl) {
            // The master page is set before the content templates are added. The names
            // "Calvanex_Head" and "Calvanex_Content" below are the placeholders this master page
            // is expected to fill.
            this.MasterPageFile = "/Views/Shared/SimpleLayout.master";
            // Called while the tree is built, so any culture it sets is in place before the render
            // delegates read the localized Calvanex.I18N strings.
            this.InitializeCulture();
            this.AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__bctrl_1));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(this));
            // Keeps the whitespace between the two content blocks of the markup as a literal child
            // of the page.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Content", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__bctrl_2));
        }
        
        /// <summary>
        /// Head content writes only whitespace. Its effect is the side effect of setting the page
        /// title to the localized About title when this template renders.
        /// </summary>
        private void @__Render__bctrl_1(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");
  
        this.Page.Title = Calvanex.I18N.Calvanex.About.AboutTitle;
        }
        
        private void @__BuildControl__bctrl_1(System.Web.UI.Control @__ctrl) {
            // Installs the render delegate, so the content container renders by calling the method
            // above rather than rendering child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_1));
        }
        
        /// <summary>
        /// Writes the main body in this order: a heading with a toggle link, the system information
        /// table, client-side templates, the slot table and the toggle script. The link starts as
        /// "Hide" because the table is initially visible.
        /// </summary>
        private void @__Render__bctrl_2(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    <h1>");
            @__output.Write(Calvanex.I18N.Calvanex.About.AboutTitle);
            @__output.Write(" (<a href=\"#\" class=\"link-button\" id=\"sysinfo-link\">");
            @__output.Write(Calvanex.I18N.Calvanex.About.Hide);
            @__output.Write("</a>)</h1>\n\n    ");
      // Model is typed as AboutViewModel, and fields such as ProgrammVersion, NodeName or
      // ActivationState are read through this AboutModel cast. If the model is a different
      // AboutViewModel subtype, the cast throws InvalidCastException before any table is written.
      var model = ((AboutModel)Model); 
            // The opening row carries class "first"; the closing row is marked "last" further
            // down, depending on which sections are shown.
            @__output.Write("<div class=\"block\">\n        <table class=\"form-table\" id=\"sysinfo\">\n            <tr class=\"first\">\n                <th>");
            @__output.Write(Calvanex.I18N.Calvanex.About.Login);
            @__output.Write(":</th>\n                <td>");
            @__output.Write(Model.Login);
            @__output.Write("</td>\n            </tr>\n            <tr>\n                <th>");
            @__output.Write(Calvanex.I18N.Calvanex.About.Version);
            @__output.Write(":</th>\n                <td>");
            @__output.Write(model.ProgrammVersion);
            @__output.Write("</td>\n            </tr>\n            <tr>\n                <th>");
            @__output.Write(Calvanex.I18N.Calvanex.About.UserGuide);
            @__output.Write(":</th>\n                \n                ");
      // IsEnterprise only chooses which documentation URL the user guide link points to. The link
      // text is the same localized string in both branches.
      if (model.IsEnterprise) 
      	{ 
                @__output.Write("<td><a href=\"http://vendor-docs.example/software/enterprise/docs.php\">");
                @__output.Write(Calvanex.I18N.Calvanex.About.UserGuideLink);
                @__output.Write("</a></td>\n                ");
                }
                else
      { 
                @__output.Write("<td><a href=\"https://vendor-docs.example/software/standard/docs.php\">");
                @__output.Write(Calvanex.I18N.Calvanex.About.UserGuideLink);
                @__output.Write("</a></td>\n                ");
                } 
            @__output.Write("</tr>\n            ");
            // Rows under ShowServerInfo describe the host: install path, database address, OS,
            // distribution and binding key, activation details, and last update and backup. Rows
            // under ShowClientInfo cover node, times, browser and workplace counts.
            if (Model.ShowServerInfo) { 
                @__output.Write("<tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.InstPath);
                @__output.Write(":</th>\n                <td>");
                @__output.Write(model.CalvanexPath);
                @__output.Write("</td>\n            </tr>\n            ");
            } 
            if (Model.ShowServerInfo) { 
                @__output.Write("<tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.DbServerAddress);
                @__output.Write("</th>\n                <td>");
                @__output.Write(model.HostAndPortOfDb);
                @__output.Write("</td>\n            </tr>\n            ");
            } 
            if (Model.ShowClientInfo) { 
                @__output.Write("<tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.NodeId);
                @__output.Write(":</th>\n                <td>");
                @__output.Write(model.NodeName);
                @__output.Write("</td>\n            </tr>\n            ");
            } 
            if (Model.ShowServerInfo) { 
                @__output.Write("<tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.OS);
                @__output.Write(":</th>\n                <td>");
                @__output.Write(model.SystemName);
                @__output.Write("</td>\n            </tr>\n            ");
            } 
            // The god-mode row depends only on IsGodMode, not on either show flag.
            if (model.IsGodMode) { 
                @__output.Write("<tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.GodModTitle);
                @__output.Write("</th>\n                <td>");
                @__output.Write(Calvanex.I18N.Calvanex.About.GodModIsOn);
                @__output.Write("</td>\n            </tr>\n            ");
            } 
            if (Model.ShowClientInfo) { 
                @__output.Write("<tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.CurrentTime);
                @__output.Write(":</th>\n                <td>");
                @__output.Write(model.ServerNow);
                @__output.Write("</td>\n            </tr>\n            <tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.CurrentUtcTime);
                @__output.Write(":</th>\n                <td>");
                @__output.Write(model.ServerUtcTimeNow);
                @__output.Write("</td>\n            </tr>\n            <tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.Browser);
                // The browser cell is left empty here and filled from navigator.userAgent by the
                // script at the end. If scripting is off, the noscript row reports JavaScript as
                // disabled instead.
                @__output.Write(":</th>\n                <td id=\"user-agent\"></td>\n            </tr>\n            <noscript>\n                <tr>\n                    <th>Javascript:</th>\n                    <td>");
                @__output.Write(Calvanex.I18N.Calvanex.About.Disabled);
                @__output.Write("</td>\n                </tr>\n            </noscript>\n            ");
            } 
            @__output.Write("<tr>\n                <th>");
            @__output.Write(Calvanex.I18N.Calvanex.About.LicenseHolder);
            @__output.Write(":</th>\n                <td>\n                    ");
            // The node's company name wins unless it is null, empty or whitespace. For example,
            // NodeCompanyName "  " with CompanyName "Acme" prints "Acme".
            @__output.Write(string.IsNullOrWhiteSpace(model.NodeCompanyName) ? model.CompanyName : model.NodeCompanyName);
            @__output.Write("\n                </td>\n            </tr>\n\n            ");
            if (Model.ShowServerInfo) { 
                @__output.Write("<tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.Distr);
                @__output.Write(":</th>\n                <td>");
                @__output.Write(model.DistributionId);
                @__output.Write("</td>\n            </tr>\n            <tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.BindingKey);
                @__output.Write(":</th>\n                <td>");
                @__output.Write(model.BindingKey);
                @__output.Write("</td>\n            </tr>\n            ");
            } 
            @__output.Write("<tr>\n                <th>");
            @__output.Write(Calvanex.I18N.Calvanex.About.Activation);
            @__output.Write(":</th>\n                <td>\n                    ");
            // The branches are tested in order, so ExclusiveToServer is shown even for a trial.
            // Trial plus Ok shows the trial period, and trial plus FailedNoLicence shows the trial
            // as expired. A non-trial Ok shows activation completed, and any other state shows
            // activation uncompleted, for example a non-trial FailedNoLicence.
            if (model.ActivationState == Calvanex.Core.Activation.ActivationState.ExclusiveToServer) { 
                @__output.Write("<span>");
                @__output.Write(Calvanex.I18N.Calvanex.About.ExclusiveMode);
                @__output.Write("</span>\n                    ");
            } 
            else if (model.IsTrial && model.ActivationState == Calvanex.Core.Activation.ActivationState.Ok) { 
                @__output.Write("<span>");
                @__output.Write(Calvanex.I18N.Calvanex.About.TrialPeriod);
                @__output.Write("</span>\n                    ");
            } 
            else if (model.IsTrial && model.ActivationState == Calvanex.Core.Activation.ActivationState.FailedNoLicence){ 
                @__output.Write("<span>");
                @__output.Write(Calvanex.I18N.Calvanex.About.TrialPeriodExp);
                @__output.Write("</span>\n                    ");
            } 
            else if (model.ActivationState == Calvanex.Core.Activation.ActivationState.Ok) { 
                @__output.Write("<span>");
                @__output.Write(Calvanex.I18N.Calvanex.About.ActivationCompleted);
                @__output.Write("</span>\n                    ");
            } 
            else { 
                @__output.Write("<span>");
                @__output.Write(Calvanex.I18N.Calvanex.About.ActivationUncompleted);
                @__output.Write("</span>\n                    ");
            } 
            @__output.Write("</td>\n            </tr>\n\n            ");
            // Trial and subscription both print LicenseExpires under different labels. If both
            // flags are true, both rows appear with the same date.
            if (model.IsTrial) { 
                @__output.Write("<tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.EndTrial);
                @__output.Write(":</th>\n                <td>");
                @__output.Write(model.LicenseExpires);
                @__output.Write("</td>\n            </tr>\n            ");
            } 
                 if (model.IsSubscription) { 
                @__output.Write("<tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.SubscriptionDateEnd);
                @__output.Write(":</th>\n                <td>");
                @__output.Write(model.LicenseExpires);
                @__output.Write("</td>\n            </tr>\n            <tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.SubscriptionCountCourses);
                @__output.Write(":</th>\n                <td>");
                @__output.Write(model.SubscriptionCountCourses);
                @__output.Write("</td>\n            </tr>\n            ");
            } 
            // The activation number, last activation, mobile subscription and attempt count rows
            // need server info and are hidden in exclusive-to-server mode. The condition casts
            // Model again rather than using the local model.
            if (Model.ShowServerInfo && (((AboutModel)Model).ActivationState != Calvanex.Core.Activation.ActivationState.ExclusiveToServer)) { 
                @__output.Write("<tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.ActivationNumber);
                @__output.Write(":</th>\n                <td>");
                @__output.Write(model.ActivationNumber);
                @__output.Write("</td>\n            </tr>\n            <tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.LastActivation);
                @__output.Write(":</th>\n                <td>");
                @__output.Write(model.LastActivation);
                @__output.Write("</td>\n            </tr>\n            <tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.MobileSubscription);
                @__output.Write(":</th>\n                <td>");
                @__output.Write(model.MobileServiceExpires);
                @__output.Write("</td>\n            </tr>\n            <tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.ActivationCount);
                @__output.Write(":</th>\n                <td>");
                @__output.Write(model.ActivationAttempt);
                @__output.Write("</td>\n            </tr>\n            ");
            } 
            if (Model.ShowClientInfo) { 
                @__output.Write("<tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.WorkplaceCount);
                @__output.Write(":</th>\n                <td>\n                    ");
                // A numeric limit is printed only for 0 through 9999. For example, 25 prints "25",
                // while -1, -2 or 10000 print the localized "not limited" text.
                @__output.Write(model.MaxUsers > -1 && model.MaxUsers < 10000 ? model.MaxUsers.ToString() : Calvanex.I18N.Calvanex.About.NotLimited);
                @__output.Write("\n                </td>\n            </tr>\n            <tr");
                // Without server info, this used-workplace row is the table's final row and takes
                // class "last". Otherwise the LastBackup row below carries it. When neither show
                // flag is set, no row gets "last".
                @__output.Write(Model.ShowServerInfo ? string.Empty : " class=\"last\"");
                @__output.Write(">\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.UsedWorkplaceCount);
                // The used-workplace cell starts at 0 and is overwritten by the slot table's
                // OnReload handler with its current row count.
                @__output.Write(":</th>\n                <td id=\"consumed-users-count\">0</td>\n            </tr>\n            ");
            } 
            if (Model.ShowServerInfo) { 
                @__output.Write("<tr>\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.LastUpdate);
                @__output.Write(":</th>\n                <td>");
                @__output.Write(model.LastUpdate);
                @__output.Write("</td>\n            </tr>\n            <tr class=\"last\">\n                <th>");
                @__output.Write(Calvanex.I18N.Calvanex.About.LastBackup);
                @__output.Write(":</th>\n                <td>");
                @__output.Write(model.LastBackup);
                @__output.Write("</td>\n            </tr>\n            ");
            } 
            // Closes the system table and emits script blocks of type text/html. Browsers do not
            // execute these; their bodies are templates, found by id, that read Path, UniqueId,
            // IsActive and Exists from a row's data through ko.utils.unwrapObservable. The active
            // icon shows success or fail, while the exists icon shows only success.
            @__output.Write("</table>\n    </div>\n\n    <script type=\"text/html\" id=\"path-no-wrap\">\n        <span style=\"white-space: nowrap\">{{= ko.utils.unwrapObservable(it.$data.Path) }}</span>\n    </script>\n\n    <script type=\"text/html\" id=\"uid-no-wrap\">\n        <span style=\"white-space: nowrap\">{{= ko.utils.unwrapObservable(it.$data.UniqueId) }}</span>\n    </script>\n\n    <script type=\"text/html\" id=\"active-icon\">\n        <div style=\"margin-left: 50%;\">\n            {{? ko.utils.unwrapObservable(it.$data.IsActive) }}\n            <div style=\"margin-left: -8px;\" class=\"icon icon-success\"></div>\n            {{??}}\n            <div style=\"margin-left: -8px;\" class=\"icon icon-fail\"></div>\n            {{?}}\n        </div>\n    </script>\n\n    <script type=\"text/html\" id=\"exists-icon\">\n        <div style=\"margin-left: 50%;\">\n            {{? ko.utils.unwrapObservable(it.$data.Exists) }}\n            <div style=\"margin-left: -8px;\" class=\"icon icon-success\"></div>\n            {{??}}\n            {{?}}\n        </div>\n    </script>\n\n    <h1>");
            @__output.Write(Calvanex.I18N.Calvanex.About.UsedWorkplaceCount1);
            @__output.Write(": (<a href=\"#\" class=\"link-button\" id=\"user-slots-table-link\">");
            @__output.Write(Calvanex.I18N.Calvanex.About.Show);
            @__output.Write("</a>)</h1>\n    <div class=\"block\">\n        <div id=\"user-slots-table\" style=\"display: none;\">\n            ");
 
            // Builds the hidden slot table. Its rows come from the GetSlots action, sorted by IP,
            // and are reloaded every 10 * 1000 = 10000 ms, that is 10 seconds. Paging is off, so
            // after each reload the rowsCount read from the view model on the first .table element
            // is the full slot count, and it is copied into the consumed-users-count cell.
            Html.Table(new TableOptions
            {
                SelectUrl = this.Url.Action("GetSlots"),
                ReloadInterval = 10 * 1000,
                OnReload = "function() { $('#consumed-users-count').text($('#user-slots-table .table:first').data('viewModel').rowsCount()) }",
                DefaultSortColumn = "IP",
                BodyTemplateEngine = TemplateEngines.UnderscoreTt,
                Paging = false,
                Columns = new[]
            	{
                	new ColumnOptions("IP", Calvanex.I18N.Calvanex.About.IPAdd),
                    new ColumnOptions("EntryDate"  , Calvanex.I18N.Calvanex.About.EntryDate),
                    new ColumnOptions("BrowserInfo", Calvanex.I18N.Calvanex.About.BrowserInfo),
                    new ColumnOptions("Token"      , Calvanex.I18N.Calvanex.About.Token)
            	}
            });
       
            // On DOM ready, the script fills the user-agent cell and binds three toggle links.
            // Each handler checks visibility, hides or shows its block, swaps the link text
            // between the localized Show and Hide, and returns false so the "#" href does not
            // navigate.
            @__output.Write("</div>\n    </div>\n    \n    <script type=\"text/javascript\">\n        $(function () {\n            $(\"#user-agent\").text(window.navigator.userAgent);\n\n            $('#sysinfo-link').on('click', function () {\n                var block = $('#sysinfo');\n\n                if (block.is(':visible')) {\n                    $(this).text('");
            // The localized strings are written directly inside single-quoted JavaScript literals.
            @__output.Write(Calvanex.I18N.Calvanex.About.Show);
            @__output.Write("');\n                    block.hide();\n                } else {\n                    $(this).text('");
            @__output.Write(Calvanex.I18N.Calvanex.About.Hide);
            @__output.Write("');\n                    block.show();\n                }\n\n                return false;\n            });\n\n            $('#user-slots-table-link').on('click', function () {\n                var block = $('#user-slots-table');\n\n                if (block.is(':visible')) {\n                    $(this).text('");
            @__output.Write(Calvanex.I18N.Calvanex.About.Show);
            @__output.Write("');\n                    block.hide();\n                } else {\n                    $(this).text('");
            @__output.Write(Calvanex.I18N.Calvanex.About.Hide);
            @__output.Write("');\n                    block.show();\n                }\n\n                return false;\n            });\n\n            $('#mobile-licenses-table-link').on('click', function () {\n                var block = $('#mobile-licenses-table');\n\n                if (block.is(':visible')) {\n                    $(this).text('");
            @__output.Write(Calvanex.I18N.Calvanex.About.Show);
            @__output.Write("');\n                    block.hide();\n                } else {\n                    $(this).text('");
            @__output.Write(Calvanex.I18N.Calvanex.About.Hide);
            @__output.Write("');\n                    block.show();\n                }\n\n                return false;\n            });\n        });\n    </script>\n");
        }
        
        private void @__BuildControl__bctrl_2(System.Web.UI.Control @__ctrl) {
            // Installs the main render delegate for the "Calvanex_Content" container.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_2));
        }
        
        /// <summary>
        /// The order matters. The base setup runs first, then the string resource is registered.
        /// The tree is built next, which sets the master page and templates, then the shared file
        /// dependencies are attached. Last, ValidateInput enables request validation, so later
        /// reads of form, query string or cookie values are checked.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Registers the static string resource at offset 0; it stays null in this class.
            base.SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
            AddWrappedFileDependencies(@__fileDependencies);
            this.Request.ValidateInput();
        }
        #endregion

        #region Статические поля
        /// <summary>
        /// Shared by all instances and passed to SetStringResourcePointer on every
        /// FrameworkInitialize.
        /// </summary>
        private static object @__stringResource = null;
        
        /// <summary>
        /// Filled once by the first constructor and then attached to each instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies = null;
        
        /// <summary>
        /// Backing store for AutoHandlers, shared across instances.
        /// </summary>
        private static int @__autoHandlers;
        #endregion

        /// <summary>
        /// Returns the same fixed value for every instance of this page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1323801345;
        }
    }
}
