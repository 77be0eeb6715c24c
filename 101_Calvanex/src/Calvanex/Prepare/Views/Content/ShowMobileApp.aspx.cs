#pragma warning disable 1591

namespace Calvanex.Prepare.Views.Content
{
    using System.Web.Mvc.Html;

    /// <summary>
    /// Renders the mobile-app page inside MobileApp.master by filling three named placeholders:
    /// sidebar, breadcrumb and content. The sidebar holds two navigation links. The first points
    /// back to this same Content/ShowMobileApp action and is marked active. The second leads to
    /// StHome/Index. Both carry the material branch, profile and referer so that context survives
    /// navigation. The breadcrumb embeds the ShowBreadcrumb child action with the course name. The
    /// content shows a localized QR heading followed by the PartialShowMobileApp partial, which
    /// gets the whole model. Setup follows the same static, once-per-type dependency pattern, with
    /// the control tree built in FrameworkInitialize.
    /// </summary>
    public class ShowMobileAppPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Prepare.ViewModels.ContentShowMobileAppViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Set by the first constructor call; later instances skip rebuilding the dependency list.
        /// </summary>
        private static bool @__initialized;
        private static object @__stringResource;
        private static object @__fileDependencies;
        private static int @__autoHandlers;

        public ShowMobileAppPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Content/ShowMobileApp.aspx";
            if (@__initialized == false)
            {
                string[] @_dependencies = {
                        "/Views/Shared/MobileApp.master",
                        "~/Views/Content/ShowMobileApp.aspx",
                    };
                // Includes MobileApp.master, so a change to the layout as well as to this page is
                // tracked as a dependency.
                @__fileDependencies = this.GetWrappedFileDependencies(@_dependencies);
                @__initialized = true;
            }
        }

        [System.Obsolete]
        protected override int AutoHandlers
        {
            // Static backing field, shared by every instance of this page type.
            get { return @__autoHandlers; }
            set { @__autoHandlers = value; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Marks the request for validation; Form, QueryString and Cookies are then checked
            // lazily when first read.
            this.Request.ValidateInput();
        }

        public override int GetTypeHashCode()
        {
            return 1473258537;
        }

        private void @__BuildControlTree(global::Calvanex.Prepare.Views.Content.ShowMobileAppPage @__ctrl)
        {
            this.MasterPageFile = "/Views/Shared/MobileApp.master";
            this.InitializeCulture();
            // Each placeholder name must match one in MobileApp.master; the literal line breaks
            // between the templates go to the page's own control collection.
            this.AddContentTemplate("Calvanex_Prepare_MobileApp_Sidebar", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(@__ctrl.@__BuildControl__control30)));
            System.Web.UI.IParserAccessor @__parser = @__ctrl;
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Prepare_MobileApp_Breadcrumb", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(@__ctrl.@__BuildControl__control31)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Prepare_MobileApp_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(@__ctrl.@__BuildControl__control32)));
        }

        private void @__Render__control30(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n\t<div class=\"links\">\n        ");

            // The model is cast to MobileAppViewModel to read MaterialBranchId, so a model of any
            // other runtime type throws InvalidCastException here while the sidebar renders.
            @__output.Write(this.Html.ActionLink(Calvanex.I18N.Calvanex.Prepare.MobileApp,
                "ShowMobileApp",
                new { controller = "Content", materialBranchId = ((Calvanex.Prepare.ViewModels.Content.MobileAppViewModel)this.Model).MaterialBranchId, profileId = this.Model.ProfileId, referer = this.Model.Referer },
                new { @class = "navigation-link active" }));

            @__output.Write("\n\t\t");

            // Same three route values as the first link, so returning to the course list keeps the
            // branch, profile and referer.
            @__output.Write(this.Html.ActionLink(Calvanex.I18N.Calvanex.Prepare.BackToCoursesList,
                "Index",
                new { controller = "StHome", materialBranchId = ((Calvanex.Prepare.ViewModels.Content.MobileAppViewModel)this.Model).MaterialBranchId, profileId = this.Model.ProfileId, referer = this.Model.Referer },
                new { @class = "navigation-link" }));

            @__output.Write("\t\n    </div>\n");

        }
        private void @__BuildControl__control30(System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(this.@__Render__control30);
        }

        private void @__Render__control31(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n\t");

            // Html.Action returns the child action's output as a string that is then written,
            // rather than writing it directly as RenderAction would.
            @__output.Write(this.Html.Action("ShowBreadcrumb",
                new { courseName = Model.CourseFullName }));

            @__output.Write("\n");

        }
        private void @__BuildControl__control31(System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(this.@__Render__control31);
        }

        private void @__Render__control32(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n    <h1>");
            @__output.Write(Calvanex.I18N.Calvanex.Prepare.QRcode);
            @__output.Write("</h1>\n    ");

            // The partial receives the same model instance, so it sees every property used by the
            // links above.
            this.Html.RenderPartial("PartialShowMobileApp", this.Model);

        }
        private void @__BuildControl__control32(System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(this.@__Render__control32);
        }

    }

}

#pragma warning restore 1591
