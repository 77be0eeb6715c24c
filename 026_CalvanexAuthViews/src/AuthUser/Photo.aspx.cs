/*
 * Renders the photo step of an authorization flow as five content blocks for the
 * BriefingTouchWithSidebar master page: scripts, styles, sidebar participants, camera area and
 * footer menu. The constructor records the page's file dependencies once per type in static
 * fields. FrameworkInitialize then builds the control tree and attaches those dependencies to each
 * instance. Each content block has a builder that attaches a render delegate, so its markup is
 * written from the AuthUserPhotoViewModel only when the master renders that placeholder. The view
 * model's worker, session, subdivision and flag values go back to the server as hidden fields in
 * three forms.
 */
namespace Calvanex.Auth.Views.AuthUser
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Calvanex.Auth.ViewModels;
    using Calvanex.Briefing.UI;
    using Calvanex.Core.Mvc;
    using Calvanex.UI.Helpers;
    
    
    /// <summary>
    ///PhotoPage 的類別模型編碼。
    ///</summary>
    public class PhotoPage : CalvanexViewPage<AuthUserPhotoViewModel>, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler
    {
        /// <summary>
        /// Sets the virtual path on every instance, but builds the dependency list only while the
        /// static __initialized flag is false, so later instances reuse the stored result.
        /// </summary>
        public PhotoPage() {
            this.AppRelativeVirtualPath = "~/Views/AuthUser/Photo.aspx";
            if ((PhotoPage.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "/Views/Shared/BriefingTouchWithSidebar.master";
                dependencies[1] = "~/Views/AuthUser/Photo.aspx";
                // The list holds the master page and this page itself; FrameworkInitialize adds
                // the wrapped result to each instance.
                PhotoPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                PhotoPage.@__initialized = true;
            }
        }
        
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行變更，請將宣告從設計工具
        ///檔，移至程式碼後置檔。
        ///</remarks>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行變更，請將宣告從設計工具
        ///檔，移至程式碼後置檔。
        ///</remarks>
        protected global::System.Web.Profile.DefaultProfile Profile {
            // Casts Context.Profile to DefaultProfile, so a profile of any other type makes this
            // getter throw InvalidCastException.
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// MasterPageFile is assigned before the content templates are added. Each template key
        /// must match a placeholder ID in the master, and ASP.NET rejects content whose ID has no
        /// matching placeholder.
        /// </summary>
        private void __BuildControlTree(PhotoPage __ctrl) {
            this.MasterPageFile = "/Views/Shared/BriefingTouchWithSidebar.master";
            this.InitializeCulture();
            global::System.Web.UI.IParserAccessor parseParentObject = __ctrl;
            // Whitespace literals between the content blocks are kept as parsed children of the
            // page.
            parseParentObject.AddParsedSubObject(new global::System.Web.UI.LiteralControl(" "));
            this.AddContentTemplate("Briefing_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_20)));
            parseParentObject.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_21)));
            parseParentObject.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Sidebar", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_22)));
            parseParentObject.AddParsedSubObject(new global::System.Web.UI.LiteralControl("	\n\n"));
            this.AddContentTemplate("Briefing_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_23)));
            parseParentObject.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_ContentFooter", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_24)));
        }

        private void __Render__bctrl_20(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {

            __output.Write("\n	");
            // Asks Platform to render whatever is registered under the "/briefing/auth/photo/js"
            // key; nothing else is written into the script block.
            this.Platform.RenderExtensions("/briefing/auth/photo/js");

        }

        private void __BuildControl__bctrl_20(global::System.Web.UI.Control __ctrl) {
            // The container renders through this delegate instead of through child controls; the
            // same pattern is used for the sidebar, content and footer blocks.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_20));
        }

        private void __BuildControl__bctrl_21(global::System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor parseParentObject = __ctrl;
            // Wide screens get fixed button widths of 508px and 250px. At 991px or narrower, the
            // sidebar rows are hidden and flex order puts the content above the sidebar. Buttons
            // become full width, and the photo box is the viewport width minus 70px by 386px.
            parseParentObject.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    <style>\n        #take-snapshot,\n        #cancel-snapshot {\n            width: 508px;\n        }\n\n        #bottom-menu .briefing-button {\n            width: 250px;\n        }\n\n        @media only screen and (max-width: 991px) {\n\n            #sidebar .sidebar-table-row-group {\n                display: none;\n            }\n           \n            #briefing-content-container { \n                display: flex; \n                flex-direction: column; \n            }\n\n            #sidebar-container { \n                order: 2;\n            }\n\n            #briefing-content { \n                order: 1;\n            }\n\n            #content {\n                margin: 0px 16px;\n                padding: 20px 0 0 0;\n                background: #fff;\n            }\n\n            .global-container {\n                margin: 10px 16px;\n                padding: 0px;\n            }\n\n            .briefing-button {\n                padding: 7px;\n            }\n\n            .auth-photo-container {\n                width: calc(100vw - 70px);\n                height: 386px;\n            }\n\n            #take-snapshot,\n            #cancel-snapshot {\n                width: 100%;\n            }\n\n            .content-footer .footer-buttons {\n                margin-top: 10px;\n            }\n\n            .footer-buttons .briefing-button {\n                height: 59px;\n            }\n\n            #bottom-menu .briefing-button {\n                width: 100%;\n                margin: 0 0 20px 0;\n            }\n\n            .content-footer {\n                position: initial;\n            }\n\n            #briefing-content {\n                height: 100%\n            }\n\n            #snapshot-result > img {\n                object-fit: cover;\n            }\n        }\n    </style>\n"));
        }

        private void __Render__bctrl_22(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {

            __output.Write("\n	");
            // The current login is rendered with id current-participant and the other logins with
            // id participants; attributes are passed as a dictionary here and as an anonymous
            // object on the next line.
            this.Html.AuthSessionParticipant(Model.Login, new Dictionary<string, object> { { "id", "current-participant" } });
            this.Html.AuthSessionParticipants(Model.OtherLogins, new { id = "participants"});

        }

        private void __BuildControl__bctrl_22(global::System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_22));
        }

        private void __Render__bctrl_23(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {

            // Writes the heading and then step number 2 with its instruction text.
            __output.Write("\n	<h1>Авторизация</h1>\n\n	<div class=\"col-md-12\">\n		");
            this.Html.StepHeader(2, "Посмотрите в камеру и нажмите кнопку &laquo;Сфотографировать&raquo;");

            // camera-container and snapshot-result are written empty; the styles block sets
            // object-fit on an img inside snapshot-result.
            __output.Write("</div>\n    \n    <div class=\"col-md-12\">\n        <div class=\"auth-photo-container\">\n            <div id=\"camera-container\"></div>\n            <div id=\"snapshot-result\"></div>\n        </div>\n    </div>\n    ");
             // This form posts to the Photo action of AuthUser and is hidden with display none;
             // disposing it at the end of the using block writes the closing form tag.
             using (Html.BeginForm("Photo", "AuthUser", FormMethod.Post, new { id = "select-worker-form", style="display: none" })) { 

                       // The hidden field keeps the WorkerId name but gets the element id
                       // worker-id.
                       __output.Write(Html.HiddenFor(m => m.WorkerId, new { id="worker-id"}));
       


                       __output.Write("\n        ");
       // The Session.Id expression is given an extra name attribute of SessionId; the same pairing
       // appears in the CancelPhoto form below.
       __output.Write(Html.HiddenFor(m => m.Session.Id, new { name = "SessionId" }));
       



                       __output.Write("\n        ");
       // SubdivisionId, AllowMultipleUsers and SingleSubdivisonLogin are posted back unchanged, so
       // the action receives the same context it rendered with.
       __output.Write(Html.HiddenFor(m => m.SubdivisionId));
       



                       __output.Write("\n        ");
       __output.Write(Html.HiddenFor(m => m.AllowMultipleUsers));
       



                       __output.Write("\n        ");
       __output.Write(Html.HiddenFor(m => m.SingleSubdivisonLogin));
       



                       __output.Write("\n    ");
 } 

        }

        private void __BuildControl__bctrl_23(global::System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_23));
        }

        private void __Render__bctrl_24(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {

            __output.Write("\n    <div class=\"container-fluid\" style=\"padding-top: 10px\">\n		");
            // The retake button starts with display none, so only the snapshot button is visible
            // when the page first renders.
            this.Html.BriefingButton("Сфотографировать", new { id="take-snapshot", style="text-transform: uppercase;" });
            this.Html.BriefingButton("Переснять", new { id="cancel-snapshot", style="text-transform: uppercase; display: none;" });

            __output.Write("<hr class=\"strike\" />\n\n        ");

// BottomMenu receives a callback in which m declares each menu form and the fields and buttons
// inside it.
this.Html.BottomMenu (m => {

	// Route values read Model.Login.Id directly, so Login must not be null. SubdivisionId travels
	// in the route here rather than as a hidden field.
	m.MenuForm("CancelPhoto", "AuthUser", new { authUserId = Model.Login.Id, subdivisionId = Model.SubdivisionId }, () => {
		
		Expression<Func<AuthUserPhotoViewModel, bool>> allowMultipleUsersExpression = model => model.AllowMultipleUsers;
		m.RenderHiddenFor(allowMultipleUsersExpression);

		Expression<Func<AuthUserPhotoViewModel, bool>> singleSubdivisionExpression = model => model.SingleSubdivisonLogin;
		m.RenderHiddenFor(singleSubdivisionExpression);

		Expression<Func<AuthUserPhotoViewModel, int>> workerIdExpression = model => model.WorkerId;
		m.RenderHiddenFor(workerIdExpression);

		Expression<Func<AuthUserPhotoViewModel, int>> sessionIdExpression = model => model.Session.Id;
		// As in the hidden form above, the session id field is given the name SessionId.
		m.RenderHiddenFor(sessionIdExpression, new { name = "SessionId" });
		
		// Both submits are named ForceDelete, and the posted value is false for the cancel button
		// and true for the delete button.
		m.BriefingSubmit("Отмена", "ForceDelete", false);
		
		// The delete button appears only when Login.Evidence is neither null nor empty; otherwise
		// cancel is the only submit.
		if ( ! string.IsNullOrEmpty(Model.Login.Evidence))
			m.BriefingSubmit("Удалить", "ForceDelete", true);
		
	});

	// Posts the login, worker, session and subdivision ids together with both flags and the
	// current evidence value.
	m.MenuForm("AddWorker", "AuthUser", FormMethod.Post, () => {
		
		Expression<Func<AuthUserPhotoViewModel, bool>> allowMultipleUsersExpression = model => model.AllowMultipleUsers;
		m.RenderHiddenFor(allowMultipleUsersExpression);
		
		Expression<Func<AuthUserPhotoViewModel, int>> authUserBaseIdExpression = model => model.Login.Id;
		m.RenderHiddenFor(authUserBaseIdExpression);
		
		Expression<Func<AuthUserPhotoViewModel, int>> workerIdExpression = model => model.WorkerId;
		m.RenderHiddenFor(workerIdExpression);

		Expression<Func<AuthUserPhotoViewModel, int>> sessionIdExpression = model => model.Session.Id;
		m.RenderHiddenFor(sessionIdExpression);
		
		Expression<Func<AuthUserPhotoViewModel, int>> subdivisionIdExpression = model => model.SubdivisionId;
		m.RenderHiddenFor(subdivisionIdExpression);
		
		Expression<Func<AuthUserPhotoViewModel, bool>> singleSubdivisionExpression = model => model.SingleSubdivisonLogin;
		m.RenderHiddenFor(singleSubdivisionExpression);
		
		Expression<Func<AuthUserPhotoViewModel, string>> evidenceExpression = model => model.Login.Evidence;
		// The evidence field gets the id evidence, so it can be addressed by id as well as by
		// name.
		m.RenderHiddenFor(evidenceExpression, new { id = "evidence"});
		
		// ReplacePhoto is always rendered as false; its id replace-photo makes it addressable by
		// id.
		m.RenderHidden("ReplacePhoto", false, new { id = "replace-photo"});
		
		// The submit label is "Принять" when AllowMultipleUsers is true and "Вход" otherwise.
		m.BriefingSubmit(Model.AllowMultipleUsers ? "Принять" : "Вход", new { id="submit" });
		
	});

});

            __output.Write("</div>\n");
        }

        private void __BuildControl__bctrl_24(global::System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_24));
        }

        /// <summary>
        /// Order matters: base initialization runs first, then the string resource pointer is set
        /// so literal text can be read. The control tree is built next, and the dependencies
        /// recorded by the constructor are added last.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(PhotoPage.@__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(PhotoPage.@__fileDependencies);
        }

        public override int GetTypeHashCode() {
            // Returns a fixed value, so every instance of this page reports the same type hash.
            return 1556304076;
        }

        /// <summary>
        /// Static, so it is shared across all instances and set once by the first constructor call
        /// that finds it false.
        /// </summary>
        static private bool @__initialized = false;

        /// <summary>
        /// The value lives in a static field, so setting it on one instance changes it for every
        /// PhotoPage.
        /// </summary>
        [global::System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return PhotoPage.@__autoHandlers;
            }
            set {
                PhotoPage.@__autoHandlers = value;
            }
        }
        static private object @__stringResource;
        static private object @__fileDependencies;
        static private int @__autoHandlers;
    }
}
