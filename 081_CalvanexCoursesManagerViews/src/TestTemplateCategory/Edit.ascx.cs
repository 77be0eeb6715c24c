/*
 * Renders the category edit form as a partial view. The constructor sets the control's virtual
 * path. FrameworkInitialize calls __BuildControlTree, which installs __RenderTree as the render
 * delegate, and __RenderTree writes the markup when the control renders. The form holds hidden Id
 * and IconFileName fields, a name text box, a file input for the icon and a parent-name text box.
 * Most of these inputs carry a data-bind attribute so a client-side view model fills them. The
 * Index page in this document renders this control inside its dialog and reads these inputs by
 * their ids when it submits.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Profile;
namespace Calvanex.CoursesManager.Views.TestTemplateCategory {
	
	/// <summary>
	///Represents an <see cref="System.Web.UI.UserControl"/> object that is created when an ASP.NET page is requested and that does not need to be visible the first time it is requested.
	///</summary>
	public class EditUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.CoursesManager.ViewModels.TestTemplateCategoryViewModel> {
		
		/// <summary>
		/// Static, so one flag is shared by all instances; the first constructor call sets it to
		/// true.
		/// </summary>
		private static bool __initialized;
		
		private static object __stringResource;
		
		/// <summary>
		/// Static backing store for AutoHandlers, so a value set through one instance is seen by
		/// every instance of this control.
		/// </summary>
		private static int __autoHandlers;
		public EditUserControl() {
			// Assigned on every instance, outside the one-time check below, so each instance
			// reports the view's path.
			this.AppRelativeVirtualPath = "~/Views/TestTemplateCategory/Edit.ascx";
			if ((global::Calvanex.CoursesManager.Views.TestTemplateCategory.EditUserControl.__initialized == false)) {
				global::Calvanex.CoursesManager.Views.TestTemplateCategory.EditUserControl.__initialized = true;
			}
		}
		
		[System.Obsolete("The recommended alternative is DataBinder.Eval<T>. For more information see http://go.microsoft.com/fwlink/?linkid=246917.")]
		protected override int AutoHandlers {
			get {
				return global::Calvanex.CoursesManager.Views.TestTemplateCategory.EditUserControl.__autoHandlers;
			}
			set {
				global::Calvanex.CoursesManager.Views.TestTemplateCategory.EditUserControl.__autoHandlers = value;
			}
		}
		
		/// <summary>
		///Gets the <see cref="System.Web.HttpApplication"/> object for the current HTTP request.
		///</summary>
		protected System.Web.HttpApplication ApplicationInstance {
			get {
				return this.Context.ApplicationInstance;
			}
		}
		
		/// <summary>
		///Gets the <see cref="System.Web.Profile.DefaultProfile"/> object for the current HTTP request.
		///</summary>
		protected System.Web.Profile.DefaultProfile Profile {
			get {
				return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
			}
		}

        /// <summary>
        /// Writes the whole form directly to __output. Literal markup and helper results are
        /// interleaved in document order, so moving a Write call moves that element in the page.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            #line 1 "..\..\Views\TestTemplateCategory\Edit.ascx"
             
	// Called before BeginForm so the form opened on the next line is rendered with client
	// validation turned on.
	Html.EnableClientValidation();
	// Disposing the form object at the end of the using block writes the closing form tag, so
	// every field written inside the block lands within the form.
	using (Html.BeginForm("Edit", "TestTemplateCategory", FormMethod.Post, new { autocomplete = "off" })) {

		#line default
		#line hidden
		__output.Write("\t");

		#line 2 "..\..\Views\TestTemplateCategory\Edit.ascx"
			        // Anonymous-object attribute names have underscores turned into hyphens, so
			        // data_bind is emitted as data-bind. The rendered id is Category_Id, which
			        // Index's onSubmit reads.
			        __output.Write(Html.HiddenFor(m => m.Category.Id, new { data_bind = "value: Id" }));
		#line default
		#line hidden
		__output.Write("\n\t");

		#line 3 "..\..\Views\TestTemplateCategory\Edit.ascx"
	   __output.Write(Html.HiddenFor(m => m.Category.IconFileName, new { data_bind = "value: IconFileName" }));
		#line default
		#line hidden
		__output.Write("\n\t\n\t<table class=\"form-table\">\n\t\t<tr class=\"first\">\n\t\t\t<th>");

		#line 6 "..\..\Views\TestTemplateCategory\Edit.ascx"
 __output.Write(Calvanex.I18N.Calvanex.Courses.CategoryName);

		#line default
		#line hidden
		__output.Write("</th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");

		#line 7 "..\..\Views\TestTemplateCategory\Edit.ascx"
   __output.Write(Html.ValidationMessageFor(m => m.Category.Name));

		#line default
		#line hidden
		__output.Write("</div>\n                ");

		#line 8 "..\..\Views\TestTemplateCategory\Edit.ascx"
           __output.Write(Html.TextBoxFor(m => m.Category.Name, new { data_bind = "value: Name" }));

		#line default
		#line hidden
		__output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr>\n            <th>");

		#line 11 "..\..\Views\TestTemplateCategory\Edit.ascx"
   __output.Write(Html.Label(Calvanex.Domain.Catalogue.I18N.UserMaterialCategory.IconFile));

		#line default
		#line hidden
		// The icon label is shown only when IconFileName is non-empty. Its background URL is
		// relative to the current page: for IconFileName "a.png" it becomes
		// url('../GetIcon/a.png').
		__output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<!-- ko if: IconFileName -->\t\t\t\t\n\t\t\t\t\t<label id=\"icon-file\" class=\"calvanex-icon-big\"\r\n\t\t\t\t\t\tdata-bind=\"style: { backgroundImage : \'url(\\\'../GetIcon/\' + IconFileName() + \'\\\')\' }\"> </label>\n\t\t\t\t<!-- /ko -->\t\t\t\t\n\t\t\t\t");

		#line 16 "..\..\Views\TestTemplateCategory\Edit.ascx"
           // type = "file" overrides the text box's type so it renders as a file picker. It has no
           // data-bind, so the view model never fills it.
           __output.Write(Html.TextBoxFor(m => m.Category.IconFile, new { type = "file", }));

		#line default
		#line hidden
		__output.Write("\n\t\t\t</td>\n\t\t</tr>\n        <tr id=\"category-filter-id\" class=\"last\">\n            <th>");

		#line 20 "..\..\Views\TestTemplateCategory\Edit.ascx"
           __output.Write(Html.LabelFor(m => m.ParentName));

		#line default
		#line hidden
		__output.Write("</th>\n            <td>\n                <div class=\"validation-message\">\n                    ");

		#line 22 "..\..\Views\TestTemplateCategory\Edit.ascx"
               __output.Write(Html.ValidationMessageFor(m => m.ParentName));

		#line default
		#line hidden
		__output.Write("\n                </div>\n                <div>\n                    ");

		#line 25 "..\..\Views\TestTemplateCategory\Edit.ascx"
               // The explicit id replaces the default ParentName id, because Index's combobox
               // setup and onSubmit look the input up as #parent-category-name.
               __output.Write(Html.TextBoxFor(m => m.ParentName, new { id = "parent-category-name", data_bind = "value: ParentName" }));

		#line default
		#line hidden
		__output.Write("\n                </div>\n            </td>\n        </tr>\n\t</table>\n");

		#line 30 "..\..\Views\TestTemplateCategory\Edit.ascx"
}

		#line default
		#line hidden
		__output.Write("\t");

		#line 31 "..\..\Views\TestTemplateCategory\Edit.ascx"
 

        #line default
        #line hidden
		}
		
		private void __BuildControlTree(global::Calvanex.CoursesManager.Views.TestTemplateCategory.EditUserControl __ctrl) {
			this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
		}

		/// <summary>
		/// Runs the base initialization, points string resources at the static __stringResource
		/// with offset 0, and then builds the tree, which only installs the render delegate.
		/// </summary>
		protected override void FrameworkInitialize() {
			base.FrameworkInitialize();
			this.SetStringResourcePointer(global::Calvanex.CoursesManager.Views.TestTemplateCategory.EditUserControl.__stringResource, 0);
			this.__BuildControlTree(this);
		}
	}
}
#pragma warning restore 1591
