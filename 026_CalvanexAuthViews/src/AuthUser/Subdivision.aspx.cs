/*
 * Renders the subdivision selection step of the touch briefing login as six content blocks placed
 * into the BriefingTouchWithSidebar master page. The model's Destination picks between two
 * layouts. For PreshiftBriefingPassageManagmentSelect and AdminPanelAppealsByDates, the script
 * receives per-subdivision limits and the sidebar offers a preshift exit. For any other
 * destination, the sidebar shows an exit form that resets the session. The content block writes an
 * #items div whose data-url and data-destination the script reads to refetch the list through
 * FilterSubdivisions as the keyboard filter changes, plus a form posting SubdivisionId,
 * SubdivisionLimitation and Destination to AuthUser/NewSession. The pager, keyboard panel and
 * filter hook appear only when Subdivisions is not empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Calvanex.Auth.ViewModels;
using Calvanex.Auth.I18N;
using Calvanex.UI.Mvc;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Calvanex.Briefing.UI;
using Calvanex.Core.Mvc;

namespace Calvanex.Auth.Views.AuthUser
{
    /// <summary>
    /// The model must also be castable to AuthUserRedirectToSubdivisionViewModel, because every
    /// Destination check casts Model to that type and an incompatible model would throw
    /// InvalidCastException during rendering.
    /// </summary>
    public class SubdivisionPage : CalvanexViewPage<AuthUserSubdivisionViewModel>
    {
        /// <summary>
        /// Set by the first constructor call, so the dependency list is built once and then shared
        /// by every later instance of the page.
        /// </summary>
        private static bool __initialized = false;

        private static object __stringResource = null;

        /// <summary>
        /// Holds the wrapped dependencies on the master page and on this view; the constructor
        /// fills it once and FrameworkInitialize attaches it to each instance.
        /// </summary>
        private static object __fileDependencies = null;

        private static int __autoHandlers;

        /// <summary>
        /// The backing field is static, so a value set through one page object is seen by every
        /// other instance.
        /// </summary>
        [global::System.Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return SubdivisionPage.__autoHandlers;
            }
            set
            {
                SubdivisionPage.__autoHandlers = value;
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Casts Context.Profile to DefaultProfile, so a profile of any other type makes this
        /// getter throw.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Every instance records its app-relative path; only the first construction also records
        /// the master page and this view as file dependencies.
        /// </summary>
        public SubdivisionPage()
        {
            this.AppRelativeVirtualPath = @"~/Views/AuthUser/Subdivision.aspx";
            if ((global::Calvanex.Auth.Views.AuthUser.SubdivisionPage.__initialized == false))
            {
                global::Calvanex.Auth.Views.AuthUser.SubdivisionPage.__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                            @"/Views/Shared/BriefingTouchWithSidebar.master",
                            @"~/Views/AuthUser/Subdivision.aspx"});
                global::Calvanex.Auth.Views.AuthUser.SubdivisionPage.__initialized = true;
            }
        }

        private static global::System.Action<global::System.Web.Mvc.HtmlHelper<global::Calvanex.Auth.ViewModels.AuthUserSubdivisionViewModel>> ad;

        /// <summary>
        /// Fills Briefing_Css with a style block active only at widths up to 991px. It hides the
        /// sidebar's table row groups and turns #briefing-content-container into a flex column. It
        /// gives #briefing-content order 1 and #sidebar-container order 2, so on narrow screens the
        /// content stacks above the sidebar.
        /// </summary>
        private void __BuildControl__bctrl_32(global::System.Web.UI.Control __ctrl)
        {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
    <style type=""text/css"">
		@media only screen and (max-width: 991px) {
			
            #sidebar .sidebar-table-row-group {
                display: none;
            }
           
            #briefing-content-container { 
                display: flex; 
                flex-direction: column; 
            }

            #sidebar-container { 
                order: 2;
            }

            #briefing-content { 
                order: 1;
            }

            #content {
                margin: 0px 16px;
                background: #fff;
            }

            .global-container {
                margin: 10px 16px;
                padding: 0px;
            }

            #sidebar .sidebar-footer {
                padding: 10px 16px 0 16px;
            }

            .briefing-button {
                padding: 7px;
            }
		}
	</style>
"));
        }

        /// <summary>
        /// Attaches a render delegate, so Briefing_Js is written straight to the output at render
        /// time rather than built from child controls.
        /// </summary>
        private void __BuildControl__bctrl_33(global::System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_33));
        }

        /// <summary>
        /// Writes the page script, which runs on document ready. It first renders the
        /// /briefing/auth/subdivisions/js platform extensions. It may then bind the exit-denied
        /// handler, builds subdivisionLimitById and hands it to ItemsLoader.loadItems. When there
        /// are subdivisions, it also installs the keyboard filter.
        /// </summary>
        private void __Render__bctrl_33(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    ");
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/briefing/auth/subdivisions/js");
            __output.Write("<script type=\"text/javascript\">\n        $(function () {\n            ");
            // With DisallowExit set, a click on #exit-multiple is cancelled: fixed text goes
            // through pasteTitle and pasteBody, and clearing the display style on #background
            // shows it. The sidebar footer renders a button with that id only for the two
            // destinations tested below.
            if (this.Model.DisallowExit)
            {
                __output.Write("\n            $(\"#exit-multiple\").click(function (e) {\n                e.preventDefault();\n                pasteTitle(\'Выход из предсменного инструктажа\');\n                pasteBody(\'Выход из режима предсменного инструктажа запрещен руководителем работ\');\n                $(\"#background\").css(\'display\', \'\');\n            });\n            ");
            }
            // The map stays null for every other destination, so loadItems is then called with
            // null.
            __output.Write("\n\n            var subdivisionLimitById = null;\n            ");
            // Only these two destinations carry per-subdivision limits into the script; the same
            // pair of checks drives the sidebar footer and the content heading.
            if (((((global::Calvanex.Auth.ViewModels.AuthUserRedirectToSubdivisionViewModel)(Model)).Destination == global::Calvanex.UI.Mvc.SplashscreenButtons.PreshiftBriefingPassageManagmentSelect) 
                        || (((global::Calvanex.Auth.ViewModels.AuthUserRedirectToSubdivisionViewModel)(Model)).Destination == global::Calvanex.UI.Mvc.SplashscreenButtons.AdminPanelAppealsByDates)))
            {
                __output.Write("\n            subdivisionLimitById = {};\n            \t");
                // Each pair becomes a quoted string entry; for example, the pair (7, 3) is written
                // as subdivisionLimitById['7'] = '3', so the script sees both keys and values as
                // strings.
                foreach (global::System.Collections.Generic.KeyValuePair<int, int> kv in this.Model.SubdivisionLimitById)
                {
                    __output.Write("\n            subdivisionLimitById[\'");
                    __output.Write(kv.Key);
                    __output.Write("\'] = \'");
                    __output.Write(kv.Value);
                    __output.Write("\';\n            \t");
                }
            }
            __output.Write("\n\n            ItemsLoader.loadItems(subdivisionLimitById);\n\n            ");
            // The filter hook posts the typed search and the #items data-destination to the #items
            // data-url, then replaces everything inside #items with the returned HTML. It calls
            // LoadCarousel when that is a function and reloads items with the same limit map. It
            // is not installed when the list is empty.
            if ((this.Model.Subdivisions.Count() != 0))
            {
                __output.Write("\n            KeyboardPanel.onFilter = function (val) {\n                $.post($(\"#items\").data(\"url\"), { search: val, Destination: $(\"#items\").data(\"destination\") }, function (html) {\n                    var items = $(\"#items\").html(\"\");\n                    items.html(html);\n                    $.isFunction(LoadCarousel) && LoadCarousel();\n                    ItemsLoader.loadItems(subdivisionLimitById);\n                });\n            }\n            ");
            }
            __output.Write("\n        });\n    </script>\n");
        }

        private void __BuildControl__bctrl_34(global::System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_34));
        }

        /// <summary>
        /// Builds the sidebar bottom menu around a single exit form. Which form depends on
        /// Destination and, for the two special destinations, on DisallowExit.
        /// </summary>
        private void __Render__bctrl_34(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n");
            // For every other destination, the exit button (id go-back-button) posts an
            // AuthUserResetSessionViewModel with IsAboutToExit set to true to
            // AuthUser/ResetSession.
            if (((((global::Calvanex.Auth.ViewModels.AuthUserRedirectToSubdivisionViewModel)(Model)).Destination != global::Calvanex.UI.Mvc.SplashscreenButtons.PreshiftBriefingPassageManagmentSelect) 
                        && (((global::Calvanex.Auth.ViewModels.AuthUserRedirectToSubdivisionViewModel)(Model)).Destination != global::Calvanex.UI.Mvc.SplashscreenButtons.AdminPanelAppealsByDates)))
            {
                global::Calvanex.Briefing.UI.BottomMenuExtensions.BottomMenu(this.Html, new Action<HtmlHelper<AuthUserSubdivisionViewModel>>((m) => { global::Calvanex.Briefing.UI.BottomMenuExtensions.MenuForm(m, "ResetSession", "AuthUser", new AuthUserResetSessionViewModel() { IsAboutToExit = true }, () => { global::Calvanex.Briefing.UI.ButtonExtensions.BriefingSubmit(m, global::Calvanex.Auth.I18N.Auth.Exit, new { id = "go-back-button" }); }); }));
            }
            else
            {
                global::Calvanex.Briefing.UI.BottomMenuExtensions.BottomMenu(this.Html, new Action<HtmlHelper<AuthUserSubdivisionViewModel>>((m) =>
                {
                    // With DisallowExit, the form gets empty action and controller names, and the
                    // script's #exit-multiple handler cancels its submit. Otherwise it posts to
                    // PreshiftBriefing/DeactivateMode. Both forms pass returnUrl PreshiftBriefing.
                    if (Model.DisallowExit)
                        global::Calvanex.Briefing.UI.BottomMenuExtensions.MenuForm(m, string.Empty, string.Empty, new { returnUrl = "PreshiftBriefing" }, () => { global::Calvanex.Briefing.UI.ButtonExtensions.BriefingSubmit(m, global::Calvanex.Auth.I18N.Auth.Exit, new { id = "exit-multiple" }); });
                    else
                        global::Calvanex.Briefing.UI.BottomMenuExtensions.MenuForm(m, "DeactivateMode", "PreshiftBriefing", new { returnUrl = "PreshiftBriefing" }, () => { global::Calvanex.Briefing.UI.ButtonExtensions.BriefingSubmit(m, global::Calvanex.Auth.I18N.Auth.Exit, new { id = "exit-multiple" }); });
                }));
            }
        }

        private void __BuildControl__bctrl_35(global::System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_35));
        }

        /// <summary>
        /// Writes the main content in order: the BriefingModalWindow partial, a fixed heading, the
        /// hidden selection form, then the #items container with its heading and subdivision
        /// buttons.
        /// </summary>
        private void __Render__bctrl_35(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer)
        {
            __output.Write("\r\n    ");
            global::System.Web.Mvc.HtmlHelper __o__4 = this.Html;
            __o__4.RenderPartial("BriefingModalWindow");
            __output.Write("<h1>Авторизация</h1>\r\n    \r\n    ");
            // The form posts to AuthUser/NewSession with three hidden fields: SubdivisionId (id
            // subdivision-id), SubdivisionLimitation (id subdivision-limitation) and Destination
            // under its default name, so the selection and its destination travel together.
            using (global::System.Web.Mvc.Html.FormExtensions.BeginForm(this.Html, "NewSession", "AuthUser", FormMethod.Post, new { id = "select-subdivision-form" }))
            {
                __output.Write(global::System.Web.Mvc.Html.InputExtensions.HiddenFor(this.Html, m => m.SubdivisionId, new { id = "subdivision-id" }));
                __output.Write("\r\n        ");
                __output.Write(global::System.Web.Mvc.Html.InputExtensions.HiddenFor(this.Html, m => m.SubdivisionLimitation, new { id = "subdivision-limitation" }));
                __output.Write("\r\n        ");
                __output.Write(global::System.Web.Mvc.Html.InputExtensions.HiddenFor(this.Html, m => ((global::Calvanex.Auth.ViewModels.AuthUserRedirectToSubdivisionViewModel)(m)).Destination));
                __output.Write("\r\n    ");
            }
            // data-url points at the FilterSubdivisions action and data-destination holds
            // Destination. The keyboard filter reads both when it posts a search, and its response
            // replaces everything inside this div, heading included.
            __output.Write("<div id=\"items\" data-url=\"");
            __output.Write(this.Url.Action("FilterSubdivisions"));
            __output.Write("\" data-destination=\"");
            __output.Write(((global::Calvanex.Auth.ViewModels.AuthUserRedirectToSubdivisionViewModel)(Model)).Destination);
            __output.Write("\">\r\n        <div class=\"text-center\">\r\n            ");
            // Other destinations get the numbered step 1 header. The two special destinations get
            // a plain inscription instead, which switches to NotFoundPreshiftSubdivisions when the
            // list is empty.
            if (((((global::Calvanex.Auth.ViewModels.AuthUserRedirectToSubdivisionViewModel)(Model)).Destination != global::Calvanex.UI.Mvc.SplashscreenButtons.PreshiftBriefingPassageManagmentSelect) 
                        && (((global::Calvanex.Auth.ViewModels.AuthUserRedirectToSubdivisionViewModel)(Model)).Destination != global::Calvanex.UI.Mvc.SplashscreenButtons.AdminPanelAppealsByDates)))
            {
                global::Calvanex.Briefing.UI.StepExtensions.StepHeader(this.Html, 1, global::Calvanex.Auth.I18N.Auth.SelectSubdivision);
            }
            else
            {
                __output.Write("<div class=\"step\">\r\n                    <span class=\"inscription\">");
                __output.Write(this.Model.Subdivisions.Count() != 0 ? global::Calvanex.Auth.I18N.Auth.SelectSubdivision : global::Calvanex.Auth.I18N.Auth.NotFoundPreshiftSubdivisions);
                __output.Write("</span>\r\n                </div>\r\n            ");
            }
            __output.Write("</div>\r\n        ");
            // The buttons list is emitted only when there are subdivisions, with id groups-list,
            // 10 items per page and 2 columns passed as attributes.
            if ((this.Model.Subdivisions.Count() != 0))
            {
                global::Calvanex.Briefing.UI.ButtonsListExtensions.ButtonsList(this.Html, this.Model.Subdivisions, new Dictionary<string, object> { { "id", "groups-list" }, { "data-items-per-page", 10 }, { "column-count", 2 } });
            }
            __output.Write("</div>\r\n");
        }

        private void __BuildControl__bctrl_36(global::System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_36));
        }

        /// <summary>
        /// Adds the strike and pager under the list only when Subdivisions is not empty, so an
        /// empty page shows neither.
        /// </summary>
        private void __Render__bctrl_36(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    ");
            if ((this.Model.Subdivisions.Count() != 0))
            {
                global::Calvanex.Briefing.UI.ButtonsListExtensions.RenderStrikeAndPager(this.Html, true);
            }
        }

        private void __BuildControl__bctrl_37(global::System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_37));
        }

        /// <summary>
        /// Renders the KeyboardPanel partial into Briefing_BottomPanel under the same condition the
        /// script uses to install KeyboardPanel.onFilter, so the panel and its filter hook appear
        /// together.
        /// </summary>
        private void __Render__bctrl_37(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    ");
            if ((this.Model.Subdivisions.Count() != 0))
            {
                global::System.Web.Mvc.HtmlHelper __o__9 = this.Html;
                __o__9.RenderPartial("KeyboardPanel");
            }
        }

        /// <summary>
        /// Sets the master page, initializes culture and registers one template per placeholder
        /// name, from Briefing_Css through Briefing_BottomPanel. Each name must match a content
        /// placeholder of the master for its block to appear.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.Auth.Views.AuthUser.SubdivisionPage __ctrl)
        {
            this.MasterPageFile = "/Views/Shared/BriefingTouchWithSidebar.master";
            this.InitializeCulture();
            this.AddContentTemplate("Briefing_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_32)));
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"

"));
            this.AddContentTemplate("Briefing_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_33)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"

"));
            this.AddContentTemplate("Briefing_SidebarFooter", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_34)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"

"));
            this.AddContentTemplate("Briefing_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_35)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"

"));
            this.AddContentTemplate("Briefing_ContentFooter", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_36)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"

"));
            this.AddContentTemplate("Briefing_BottomPanel", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_37)));
        }

        /// <summary>
        /// Order matters here. The base setup runs first, then building the tree sets
        /// MasterPageFile and registers the content templates. Only then are the dependencies
        /// collected by the constructor attached.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(SubdivisionPage.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::Calvanex.Auth.Views.AuthUser.SubdivisionPage.__fileDependencies);
        }

        /// <summary>
        /// Returns a fixed value for this page type.
        /// </summary>
        public override int GetTypeHashCode()
        {
            return 979693526;
        }
    }
}
#pragma warning restore 1591
