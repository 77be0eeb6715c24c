/*
 * Renders the system login screen inside the master page's "Calvanex_Content" placeholder. The
 * constructor records the master page and this view as file dependencies, once per type.
 * FrameworkInitialize then builds the control tree, attaches those dependencies and turns on
 * request validation. When the page renders, the content template writes a form that posts to the
 * Admin action of the Auth controller. The form carries the hidden ReturnUrl, the title, an
 * optional error script and the shared AuthForm partial, all driven by the same
 * AuthSystemUserViewModel.
 */
using System;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using Calvanex.Auth.ViewModels;


namespace Calvanex.Auth.Views.AuthAdmin
{
	public class AuthSystemUserPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Auth.ViewModels.AuthSystemUserViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
	{
		public AuthSystemUserPage()
		{
			this.AppRelativeVirtualPath = "~/Views/AuthAdmin/AuthSystemUser.aspx";
			// The flag and the dependency list are static, so only the first instance builds the
			// list and every later instance reuses it.
			if (!__initialized)
			{
				string[] dependencies = new string[2];
				dependencies[0] = "/Views/Shared/SimpleLayout.master";
				dependencies[1] = "~/Views/AuthAdmin/AuthSystemUser.aspx";
				__fileDependencies = GetWrappedFileDependencies(dependencies);
				__initialized = true;
			}
		}

		#region Control Tree
		private void __BuildControlTree(AuthSystemUserPage __ctrl)
		{
			// The content template added below only appears if this master page defines a
			// "Calvanex_Content" placeholder.
			this.MasterPageFile = "/Views/Shared/SimpleLayout.master";
			InitializeCulture();
			// The template does not render at build time; it stores a builder that later attaches
			// __Render__bctrl_1 as the render method of the placeholder's control.
			AddContentTemplate("Calvanex_Content", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_1));
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("	\n\n\n"));
		}

		private void __Render__bctrl_1(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
		{
			__output.Write("\n	\n	");
			 // This call comes before the form is opened so the validation setting is in force for
			 // the form and the partial's fields.
			 Html.EnableClientValidation(); 
			using (Html.BeginForm("Admin", "Auth", FormMethod.Post))
			{
				// ReturnUrl travels back with the post so the login handler receives it again.
				__output.Write((object)(Html.HiddenFor(m => m.ReturnUrl)));
				__output.Write("\n	\n		<h1>");
				 __output.Write(Calvanex.Auth.I18N.Auth.LoginSystemTitle); 
				__output.Write("</h1>\n		");
				 if (!string.IsNullOrEmpty(Model.ErrorMessage)) { 
				__output.Write("<script type=\"text/javascript\">\n			$.Calvanex.showError('");
				 // The message sits inside a single-quoted script string, so it is
				 // JavaScript-encoded; a message such as It's wrong becomes It\'s wrong and cannot
				 // end the literal early.
				 __output.Write(HttpUtility.JavaScriptStringEncode(Model.ErrorMessage)); 
				__output.Write("');\n			</script>\n		");
				 } 
				 // The partial gets the same model and is rendered inside the using block, so its
				 // fields post with the hidden ReturnUrl.
				 Html.RenderPartial("AuthForm", Model); 
			}
		}

		private void __BuildControl__bctrl_1(System.Web.UI.Control __ctrl)
		{
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_1));
		}

		protected override void FrameworkInitialize()
		{
			base.FrameworkInitialize();
			SetStringResourcePointer(__stringResource, 0);
			__BuildControlTree(this);
			// The file dependencies stored by the constructor are attached only after the control
			// tree exists.
			AddWrappedFileDependencies(__fileDependencies);
			// Input validation is enabled here, so later reads of form, query string or cookie
			// values are checked before the view uses them.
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
			return 1623062638;
		}
	}
}
