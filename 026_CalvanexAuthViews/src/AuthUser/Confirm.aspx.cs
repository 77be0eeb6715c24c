/*
 * Renders the confirmation screen where a logged-in worker takes a photo and confirms having read
 * an instruction, incident, instructions or document. The content goes into six placeholders of
 * the BriefingTouchWithSidebar master: script, style, sidebar, sidebar footer, main content and
 * content footer. The sidebar is hidden below 992px, and a copy of its cancel button appears in
 * the content footer for those widths. The content footer builds the main POST form from the
 * model. It sends the action named by ConfirmAction, the id and login keys, the evidence and
 * replace-photo fields, and the acknowledgement checkbox. A separate hidden form is rendered for
 * downloading the journal by result.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.SessionState;
using System.Linq;
using Calvanex.UI;
using Calvanex.UI.Helpers;
using Calvanex.Briefing.UI;
using Calvanex.Auth.ViewModels;

namespace Calvanex.Auth.Views.AuthUser
{
	public class ConfirmPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Auth.ViewModels.AuthUserRenderConfirmViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
	{
		public ConfirmPage()
		{
			this.AppRelativeVirtualPath = "~/Views/AuthUser/Confirm.aspx";
			// The dependency list is built only by the first instance because the flag and the
			// list are static.
			if (!__initialized)
			{
				string[] dependencies = new string[2];
				dependencies[0] = "/Views/Shared/BriefingTouchWithSidebar.master";
				dependencies[1] = "~/Views/AuthUser/Confirm.aspx";
				__fileDependencies = GetWrappedFileDependencies(dependencies);
				__initialized = true;
			}
		}

		#region Control Tree
		private void __BuildControlTree(ConfirmPage __ctrl)
		{
			// Each placeholder name passed to AddContentTemplate below must exist in this master
			// page.
			this.MasterPageFile = "/Views/Shared/BriefingTouchWithSidebar.master";
			InitializeCulture();
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" "));
			// The literal whitespace between the templates is added to the page itself in this
			// order; the master decides where each template appears.
			AddContentTemplate("Briefing_Js", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_4));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
			AddContentTemplate("Briefing_Css", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_5));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("	\n\n"));
			AddContentTemplate("Briefing_Sidebar", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_6));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("	\n\n"));
			AddContentTemplate("Briefing_SidebarFooter", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_7));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
			AddContentTemplate("Briefing_Content", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_8));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
			AddContentTemplate("Briefing_ContentFooter", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_9));
		}

		private void __Render__bctrl_4(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
		{
			__output.Write("\n	");
			 // The photo scripts come from the platform extension registered under this path, not
			 // from markup in this view.
			 Platform.RenderExtensions("/briefing/auth/photo/js"); 
		}

		private void __BuildControl__bctrl_4(System.Web.UI.Control __ctrl)
		{
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_4));
		}

		/// <summary>
		/// This template is pure markup, so it is added as a single literal control instead of a
		/// render delegate.
		/// </summary>
		private void __BuildControl__bctrl_5(System.Web.UI.Control __ctrl)
		{
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n	<style type=\"text/css\">\n	.tab { height: auto; padding: 20px 0; }\n	#workerName { margin-bottom: 0; }\n	#workerProfessions { padding-bottom: 20px; overflow: hidden; }\n    @media (min-width: 992px) {\n        #content {\n            border-top-left-radius: 0;\n        }\n    }\n	</style>	\n"));
		}

		private void __Render__bctrl_6(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
		{
			// Below 992px the whole sidebar, including its cancel button, is hidden, which is why
			// the content footer repeats that button in .confirm-mobile-version.
			__output.Write("\n	<style type=\"text/css\">\n		@media only screen and (max-width: 991px) {\n			#sidebar-container {\n				display: none;\n			}\n		}\n	</style>	\n	");
			 Html.Tab(true, Model.Title); 
		}

		private void __BuildControl__bctrl_6(System.Web.UI.Control __ctrl)
		{
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_6));
		}

		private void __Render__bctrl_7(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
		{
			__output.Write("\n	");
			 // The cancel button only moves the browser back one history entry and sends nothing
			 // to the server.
			 Html.BriefingButton("Отмена", "javascript: window.history.go(-1);", new { @class = "sidebar-system-button"}); 
			 // The participants list holds exactly one entry, the login this confirmation belongs
			 // to.
			 Html.CollapsibleSessionParticipants(new[] { Model.Login }); 
		}

		private void __BuildControl__bctrl_7(System.Web.UI.Control __ctrl)
		{
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_7));
		}

		private void __Render__bctrl_8(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
		{
			__output.Write("\n    <div class=\"col-md-12\">\n	    <h1 id=\"workerName\">");
			 // The worker object is written with its own string form, since no property of it is
			 // chosen here.
			 __output.Write(Model.Login.Worker); 
			__output.Write("</h1>\n	    <h2 id=\"workerProfessions\" >");
			 // The professions are joined with comma and space, so ["Welder", "Fitter"] prints as
			 // "Welder, Fitter" and an empty list prints nothing.
			 __output.Write(string.Join(", ", Model.Login.Worker.Professions)); 
			// The camera-container and snapshot-result elements start empty; the markup here fills
			// neither.
			__output.Write("</h2>\n    </div>\n	\n    <div class=\"col-md-12\">\n        <div class=\"auth-photo-container\">\n            <div id=\"camera-container\"></div>\n            <div id=\"snapshot-result\"></div>\n        </div>\n    </div>	\n");
		}

		private void __BuildControl__bctrl_8(System.Web.UI.Control __ctrl)
		{
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_8));
		}

		private void __Render__bctrl_9(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
		{
			// At 991px and below this stylesheet shows .confirm-mobile-version and stretches the
			// photo area and the buttons to full width. Above that width, the mobile block stays
			// hidden.
			__output.Write("\n	<style type=\"text/css\">\n		.confirm-mobile-version {\n			display: none;\n		}\n\n		.content-footer .briefing-button {\n			width: 571px;\n		}\n\n		@media only screen and (max-width: 991px) {\n			.global-container {\n				margin: 10px 16px;\n				padding: 0px;\n			}\n\n			.confirm-mobile-version {\n				display: block;\n				margin-bottom: 10px;\n			}\n\n			#content {\n				height: calc(100vh - 20px);\n				margin: 0px 16px;\n				padding: 20px 0 0 0;\n			}\n\n			button#take-snapshot {\n				width: 100% !important;\n				margin-top: 10px;\n			}\n\n			#bottom-menu .briefing-button-middle {\n				width: 100%;\n			}\n\n			button#cancel-snapshot {\n				width: 100% !important;\n				margin-top: 10px;\n			}\n\n			#content-table {\n				display: flex;\n				justify-content: flex-start;\n				flex-direction: column;\n				overflow-x: hidden;\n				overflow-y: auto;\n			}\n\n			.auth-photo-container {\n				width: calc(100vw - 70px);\n				height: 412px;\n			}\n\n			#camera-container,\n			#snapshot-result,\n			#snapshot-result img {\n				width: 100% !important;\n				height: 100% !important;\n			}\n\n			.container-fluid:before {\n				padding-left: 0px;\n				padding-right: 0px;\n			}\n\n			#workerName {\n				font-family: Arial;\n				font-size: 26px;\n				font-weight: bold;\n				font-stretch: condensed;\n				font-style: normal;\n				line-height: normal;\n				letter-spacing: normal;\n				color: #2b7fb9;\n			}\n			\n			#workerProfessions {\n				font-family: Arial;\n				font-size: 22px;\n				font-weight: bold;\n				font-stretch: condensed;\n				font-style: normal;\n				line-height: normal;\n				letter-spacing: normal;\n				color: #2b7fb9;\n			}\n\n			.briefing-button {\n				padding: 7px;\n			}\n\n			.content-footer .briefing-button {\n				width: auto;\n			}\n\n			.briefing-button, .briefing-checkbox {\n				height: 59px;\n			}\n\n			.snapshot-controls {\n				border-bottom: 2px solid #707070;\n				padding-bottom: 20px;\n			}\n\n			button#confirm-result {\n				margin-left: 0px !important;\n				margin-right: 10px !important;\n				flex: 200%;\n			}\n\n			button#submit {\n				margin-right: 0px !important;\n			}\n\n			.briefing-checkbox-text {\n				font-size: 12px;\n				font-weight: 500;\n				font-stretch: condensed;\n				font-style: normal;\n				line-height: normal;\n				letter-spacing: normal;\n				color: #343233;\n				align-content: center;\n				padding: 0 10px;\n			}\n\n			.briefing-button-text {\n				font-size: 12px;\n				font-weight: 500;\n				font-style: normal;\n				font-stretch: condensed;\n				line-height: normal;\n			}\n\n			.briefing-checkbox-checker {\n				width: 42px;\n				background-size: 32px;\n				background-position-x: 8px;\n			}\n\n			.briefing-checkbox-unchecked .briefing-checkbox-checker {\n				background-size: 32px;\n			}\n\n			.content-footer {\n				position: initial;\n			}\n\n			.content-footer .footer-buttons {\n				margin-top: 10px;\n			}\n\n			#snapshot-result > img {\n				object-fit: contain;\n			}\n		}\n	</style>	\n    <div class=\"container-fluid\" style=\"padding-top: 10px\">\n		<div class=\"snapshot-controls\">\n			");
			 Html.BriefingButton("Сфотографировать", new { id="take-snapshot", style="text-transform: uppercase;", @class="briefing-button" }); 
			 // The retake button starts hidden; only take-snapshot is visible on first render.
			 Html.BriefingButton("Переснять", new { id="cancel-snapshot", style="text-transform: uppercase; display: none;", @class="briefing-button" }); 
			__output.Write("</div>\n    \n        ");
			 Html.BottomMenu(m => { 
			 // The posted action comes from the model, so one view serves every confirmation type
			 // while the controller stays AuthUser.
			 m.MenuForm(Model.ConfirmAction, "AuthUser", FormMethod.Post, () => { 
			 // The field name and value both come from the model, so the posted key name differs
			 // with ConfirmAction.
			 m.RenderHidden(Model.IdHiddenKey, Model.IdHiddenValue); 
			 m.RenderHidden("LoginId", Model.Login.Id); 
			 // The ids evidence and replace-photo give these fields fixed ids, and ReplacePhoto
			 // starts as false.
			 m.RenderHidden("Evidence", Model.Login.Evidence, new { id = "evidence" }); 
			 m.RenderHidden("ReplacePhoto", false, new { id = "replace-photo" }); 
                    // If ConfirmationType matches none of the four cases, the message stays empty
                    // and the checkbox renders with no label.
                    string message = String.Empty;
                    if (Model.ConfirmationType == Calvanex.Auth.ViewModels.ConfirmationType.Instruction)
                    {
                message = "С инструктажем ознакомлен";
                    }
                    else if (Model.ConfirmationType == ConfirmationType.Emergency)
                    {
                message = "С происшествием ознакомлен";
                    }
                    else if (Model.ConfirmationType == ConfirmationType.Instructions)
                    {
                message = "С инструкцией ознакомлен";
                    }
                    else if (Model.ConfirmationType == ConfirmationType.Document)
                    {
                message = "С документом ознакомлен";
                    }
			__output.Write("<div class=\"button-group-flex-horizontal\">\n                ");
                    // The checkbox is created through the menu builder m inside the form callback,
                    // so it belongs to the form that posts to ConfirmAction.
                    m.BriefingCheckbox(message, new { id = "confirm-result" }); 
			 // The print button goes through Html rather than m, with an empty label and the id
			 // print-journal.
			 if (Model.IsAllowDownloadJournal)
                    {
                Html.BriefingButton(string.Empty, new {id="print-journal", style="width: 89px; margin: 0px;", @class="briefing-button-print" });
                    } 
			 // The width of the OK button depends on the print button: with download allowed it
			 // takes briefing-button-small beside the 89px print button, and otherwise
			 // briefing-button-middle.
			 var buttonClass = Model.IsAllowDownloadJournal ? "briefing-button-small" : "briefing-button-middle"; 
			 m.BriefingSubmit("ОК", new { id="submit", @class = buttonClass}); 
			__output.Write("</div>\n                ");
			 }); 
            }); 
			 // This form is opened only after the bottom menu has finished, so it is a separate
			 // form with its own fields, hidden by the hide class, that posts to
			 // GetJournalByResult under Admin/Results.
			 using (Html.BeginForm("GetJournalByResult", "Admin/Results", FormMethod.Post, new { id = "form-journal", @class = "hide" })) { 
			// The result id and login id are turned into strings here, and LoginId is a different
			// model property from the Login.Id posted by the main form.
			__output.Write((object)(Html.Hidden("resultId", Model.ResultId.ToString())));
			__output.Write("\n            ");
			__output.Write((object)(Html.Hidden("loginId", Model.LoginId.ToString())));
			__output.Write("\n        ");
			 } 
			// This block repeats the sidebar's cancel button; the footer styles show it only at
			// widths where the sidebar is hidden.
			__output.Write("<div class=\"confirm-mobile-version\">\n			");
			 Html.BriefingButton("Отмена", "javascript: window.history.go(-1);", new { @class = "sidebar-system-button" }); 
			__output.Write("</div>\n    </div>\n");
		}

		private void __BuildControl__bctrl_9(System.Web.UI.Control __ctrl)
		{
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_9));
		}

		protected override void FrameworkInitialize()
		{
			base.FrameworkInitialize();
			SetStringResourcePointer(__stringResource, 0);
			__BuildControlTree(this);
			// The dependencies prepared in the constructor are attached only after the control
			// tree has been built.
			AddWrappedFileDependencies(__fileDependencies);
			// Validation starts here, so form, query string and cookie values are checked when the
			// page reads them.
			this.Request.ValidateInput();
		}
		#endregion

		private static bool __initialized;
		private static object __fileDependencies;
		private static object __stringResource;

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected System.Web.Profile.DefaultProfile Profile
		{
			get
			{
				return (System.Web.Profile.DefaultProfile)this.Context.Profile;
			}
		}

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected System.Web.HttpApplication ApplicationInstance
		{
			get
			{
				return this.Context.ApplicationInstance;
			}
		}

		private static int @__autoHandlers;

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.Obsolete()]
		protected override int AutoHandlers
		{
			get
			{
				return @__autoHandlers;
			}
			set
			{
				@__autoHandlers = value;
			}
		}

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override int GetTypeHashCode()
		{
			return 883618633;
		}
	}
}
