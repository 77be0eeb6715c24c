/*
 * Renders the page shown after signing in on a competition table into the AuthUser master's head,
 * script and content placeholders. The content shows the table's name, a Continue control, a
 * LogOut link and chart links, chosen by CompetitionType and IsTrainingMaterial. For Default
 * without training material, Continue is a link to RedirectAuthorizedBack. Otherwise it is a
 * button whose click, like the demo table button's, calls updateLocalCacheIfNeededAndRedirectTo
 * with action URLs written into the script. Render_Calvanex_Js adds the sync cache script
 * extensions under the same condition that writes those handlers. Model.Table is read without a
 * null check for its Name and Id.
 */
#pragma warning disable 1591

namespace Calvanex.Competition.Views.AuthCompetitionTable
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Calvanex.I18N.Calvanex;
    using Calvanex.UI.Helpers;
    using Calvanex.Domain.LearningCenter.Entities;

    /// <summary>
    /// The compiled form of AuthCompetitionTable/AuthorizedTable.aspx: the table signed in on, the
    /// continue and log-out links, the chart (and demo table) links and the script that updates
    /// the local cache before a synchronous competition, in the AuthUser master page.
    /// </summary>
    /// <remarks>
    /// The markup's competition kinds are the kinds of CompetitionType: Cannons is Default and
    /// SyncAnswerCompetition is SyncCompetition.
    /// </remarks>
    public partial class AuthorizedTablePage
    {
        public AuthorizedTablePage()
        {
            this.AppRelativeVirtualPath = "~/Views/AuthCompetitionTable/AuthorizedTable.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = "/Views/Shared/AuthUser.master";
            InitializeCulture();
            // Each of the three templates runs its render method only when the master's
            // placeholder of that name renders.
            AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_Head)));
            AddContentTemplate("Calvanex_Js", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_Js)));
            AddContentTemplate("Calvanex_Content", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_Content)));
            Request.ValidateInput();
        }

        /// <summary>
        /// "auto" for both cultures takes them from the browser's Accept-Language header;
        /// base.FrameworkInitialize runs before this is called.
        /// </summary>
        protected override void InitializeCulture()
        {
            Culture = "auto";
            UICulture = "auto";
        }

        private void Render_Calvanex_Head(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n    <title>");
            @__output.Write(AuthCompetitionTable.AuthTablePageTitle);
            @__output.Write("</title>\n");
        }

        private void Render_Calvanex_Js(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n    ");
            // JavaScriptStringEncode with true adds the surrounding quotes and escapes the
            // message, so He said "hi" becomes the literal "He said \"hi\"" passed to showError.
            if (!string.IsNullOrWhiteSpace(Model.ErrorMessage))
            {
            @__output.Write("\n    <script type=\"text/javascript\">\n            $(function() {\n                $.Calvanex.showError(");
            @__output.Write(HttpUtility.JavaScriptStringEncode(Model.ErrorMessage, true));
            @__output.Write(");\n            });\n        </script>\n    ");
            }
            @__output.Write("\n    ");
            // Same condition as the script that binds the cache-updating buttons in the content.
            if (Model.IsTrainingMaterial || Model.CompetitionType == CompetitionType.SyncCompetition)
            {
                Platform.RenderExtensions("/calvanex/competition/sync/cache/js");
            }
            @__output.Write("\n");
        }

        private void Render_Calvanex_Content(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n    <h1>");
            @__output.Write(AuthCompetitionTable.AuthCompetition);
            @__output.Write("</h1>\n    <div class=\"block\" id=\"authorized-table\">\n        <table class=\"form-table\">\n            <tr class=\"first\">\n                <th>");
            @__output.Write(AuthCompetitionTable.Participant);
            @__output.Write(": </th>\n                <td>\n                    <strong>");
            // The table name is HTML-encoded before it is written.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.Table.Name));
            @__output.Write("</strong>\n                </td>\n            </tr>\n            <tr class=\"last\">\n                <td colspan=\"2\">\n                    ");
            // Default without training material gets a link; Default with training material, or
            // SyncCompetition, gets the continue-button.
            if (Model.CompetitionType == CompetitionType.Default && !Model.IsTrainingMaterial)
            {
            @__output.Write("\n                    ");
            // returnUrl comes from ViewData and is passed on as a route value.
            @__output.Write(Html.ActionLink(AuthCompetitionTable.Continue, "RedirectAuthorizedBack", new { returnUrl = ViewData["returnUrl"] }));
            @__output.Write("\n                    ");
            } else {
            @__output.Write("\n                    <button id=\"continue-button\">");
            @__output.Write(AuthCompetitionTable.Continue);
            @__output.Write("</button>\n                    ");
            }
            @__output.Write("\n                    ");
            // LogOut receives the table's id with the same returnUrl.
            @__output.Write(Html.ActionLink(AuthCompetitionTable.LogOut, "LogOut", new { idTable = Model.Table.Id, returnUrl = ViewData["returnUrl"] }));
            @__output.Write("\n                </td>\n            </tr>\n        </table>\n    </div>\n\n    <h1>");
            @__output.Write(AuthCompetitionTable.DemoInfo);
            @__output.Write("</h1>\n    <div class=\"block\" id=\"chart\">\n        ");
            // Default shows only the CompetitionChart area's link; any other kind shows the
            // SyncAnswerCompetitionChart link and the demo-table-button.
            if (Model.CompetitionType == CompetitionType.Default)
            {
            @__output.Write("\n        ");
            @__output.Write(Html.ActionLink(AuthCompetitionTable.Diagram, "Index", new { area = "CompetitionChart" }));
            @__output.Write("\n        ");
            } else {
            @__output.Write("\n            ");
            @__output.Write(Html.ActionLink(AuthCompetitionTable.Diagram, "Index", new { area = "SyncAnswerCompetitionChart" }));
            @__output.Write("\n            <button id=\"demo-table-button\">");
            @__output.Write(AuthCompetitionTable.DemoTableBtn);
            @__output.Write("</button>\n        ");
            }
            @__output.Write("\n    </div>\n\n    <script>\n        $(function () {\n            ");
            if (Model.IsTrainingMaterial || Model.CompetitionType == CompetitionType.SyncCompetition)
            {
            @__output.Write("\n                var casheInfoUrl;\n               ");
            // SyncCompetition reads cache info from SyncCompetitionCasheInfo; training material of
            // any other kind reads it from CompetitionCasheInfo.
            if (Model.CompetitionType == CompetitionType.SyncCompetition)
            {
            @__output.Write("\n                    casheInfoUrl = '");
            @__output.Write(Url.Action("SyncCompetitionCasheInfo", "AuthCompetitionTable"));
            @__output.Write("';\n                ");
            }
            else
            {
            @__output.Write("\n                    casheInfoUrl = '");
            @__output.Write(Url.Action("CompetitionCasheInfo", "AuthCompetitionTable"));
            @__output.Write("';\n                ");
            }
            @__output.Write("\n                var getCasheUrl = '");
            // GetCachedJson resolves on the current controller, as no controller is named.
            @__output.Write(Url.Action("GetCachedJson"));
            @__output.Write("',\n                    gameTableUrl = '");
            // gameTableUrl is the same RedirectAuthorizedBack address as the Default link, so the
            // button reaches it after the cache step.
            @__output.Write(Url.Action("RedirectAuthorizedBack", new { returnUrl = ViewData["returnUrl"] }));
            @__output.Write("',\n                    errorUrl = '");
            @__output.Write(Url.Action("Splash", "Competition"));
            @__output.Write("';\n\n                var demoTableUrl = '");
            @__output.Write(Url.Action("Splash", "SyncAnswerCompetition"));
            @__output.Write("';\n                var clearDataUrl = '");
            // ClearData lives in the Admin area's CompetitionSettings controller.
            @__output.Write(Url.Action("ClearData", "CompetitionSettings", new { Area = "Admin" }));
            // Both handlers pass the same cache, error and clear URLs and differ only in the
            // target address.
            @__output.Write("';\n\n            $('#demo-table-button').on('click', function () {\n                    updateLocalCacheIfNeededAndRedirectTo(demoTableUrl, casheInfoUrl, getCasheUrl, errorUrl, clearDataUrl);\n                });\n            $('#continue-button').on('click', function () {\n                    updateLocalCacheIfNeededAndRedirectTo(gameTableUrl, casheInfoUrl, getCasheUrl, errorUrl, clearDataUrl);\n                });\n          ");
            }
            // olimpbutton is applied to the links and buttons of both blocks in every branch.
            @__output.Write("\n\n            $('#chart a, #authorized-table a').olimpbutton();\n            $('#chart button, #authorized-table button').olimpbutton();\n        });\n    </script>\n");
        }
    }
}
#pragma warning restore 1591
