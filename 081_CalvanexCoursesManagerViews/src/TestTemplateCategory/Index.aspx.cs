/*
 * Renders the category list page inside the Courses.master layout. It writes a heading, a hidden
 * dialog holding the Edit partial, client script for that dialog, and a categories table. On first
 * construction the static file-dependency list is built and shared. FrameworkInitialize then
 * builds the control tree, registers those dependencies and validates request input. The table's
 * edit action opens the dialog through onOpen and onSubmit. onSubmit posts the dialog's fields as
 * multipart form data to Edit, then either reloads the table or shows each returned error beside
 * its field.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Profile;
using Calvanex.UI.Helpers;
namespace Calvanex.CoursesManager.Views.TestTemplateCategory {
	
	/// <summary>
	///Represents an ASP.NET Web page that is created in ASP.NET file syntax and that is interpreted and compiled dynamically when the page is requested.
	///</summary>
	public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
		
		/// <summary>
		/// Guards the one-time setup in the constructor: the first instance builds
		/// __fileDependencies and later instances reuse it.
		/// </summary>
		private static bool __initialized;
		
		private static object __stringResource;
		
		private static object __fileDependencies;
		
		private static int __autoHandlers;
		public IndexPage() {
			this.AppRelativeVirtualPath = "~/Views/TestTemplateCategory/Index.aspx";
			if ((global::Calvanex.CoursesManager.Views.TestTemplateCategory.IndexPage.__initialized == false)) {
				// Lists the master page and this page itself as the files the compiled page
				// depends on.
				string[] dependencies = new string[] {
						"/Views/Shared/Courses.master",
						"~/Views/TestTemplateCategory/Index.aspx"};
				// Stored in wrapped form so FrameworkInitialize can pass it straight to
				// AddWrappedFileDependencies.
				global::Calvanex.CoursesManager.Views.TestTemplateCategory.IndexPage.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
				global::Calvanex.CoursesManager.Views.TestTemplateCategory.IndexPage.__initialized = true;
			}
		}
		
		[System.Obsolete("The recommended alternative is DataBinder.Eval<T>. For more information see http://go.microsoft.com/fwlink/?linkid=246917.")]
		protected override int AutoHandlers {
			get {
				return global::Calvanex.CoursesManager.Views.TestTemplateCategory.IndexPage.__autoHandlers;
			}
			set {
				global::Calvanex.CoursesManager.Views.TestTemplateCategory.IndexPage.__autoHandlers = value;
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
		/// Sets the master page before content templates are added, because each template's name
		/// must map to a placeholder in that master.
		/// </summary>
		private void __BuildControlTree(Calvanex.CoursesManager.Views.TestTemplateCategory.IndexPage __ctrl) {
			this.MasterPageFile = "/Views/Shared/Courses.master";			
			this.InitializeCulture();
			
			#line 1 "..\..\Views\TestTemplateCategory\Index.aspx"
			// Calvanex_Courses_Content must match a placeholder in Courses.master, or this content
			// has nowhere to go.
			this.AddContentTemplate("Calvanex_Courses_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_22)));
			
			#line default
			#line hidden
            // The "\n\n" literal is added as a direct child of the page, outside the content
            // template.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
		}
		
		/// <summary>
		/// Render delegate for the content template; it writes the heading, dialog, script and
		/// table in that order.
		/// </summary>
		private void __Render__bctrl_22(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
			__output.Write("\n\t<h1>");

			#line 2 "..\..\Views\TestTemplateCategory\Index.aspx"
   __output.Write(Calvanex.I18N.Calvanex.Courses.TestCategories);

			#line default
			#line hidden
			__output.Write("</h1>\t\t\n\t\n\t<div id=\"edit-dialog\" style=\"display: none\">\n\t\t");

			#line 5 "..\..\Views\TestTemplateCategory\Index.aspx"
  // Writes the Edit user control into the hidden div, which supplies the Category_* and
  // parent-category-name inputs that the script below relies on.
  Html.RenderPartial("Edit"); 

			#line default
			#line hidden
			// onOpen turns the parent-name input into a combobox whose source posts the typed term
			// to LookupCategories on CreateCourse. It also trims the name field when the dialog
			// opens, so " Math " becomes "Math".
			__output.Write("</div>\n\t\n    <script type=\"text/javascript\">\n        function onOpen(ev) {\n            $(\"#parent-category-name\").combobox({\n                source: function (request, response) {\n                    $.post(\'");

			#line 10 "..\..\Views\TestTemplateCategory\Index.aspx"
                   __output.Write(Url.Action("LookupCategories", "CreateCourse"));

			#line default
			#line hidden
			// The dialog is created closed, modal and 600 pixels wide. Cancel is the only button
			// defined here; submission is wired through the table's EditAction below.
			__output.Write("\', { filter: request.term, includeClearOption: false }, response);\n                }\n            });\n\n            var el = $($(ev.element.find(\'#Category_Name\')));\n            el.val(el.val().trim());\n\t\t};\n\n        $(function () { \n\n            var dialog = $(\'#edit-dialog\');\n\n            dialog.olimpdialog({\n                title: \'");

			#line 20 "..\..\Views\TestTemplateCategory\Index.aspx"
                  __output.Write(Calvanex.I18N.Calvanex.Courses.Edit);

			#line default
			#line hidden
			// Writes the dialog's title text into the script.
			__output.Write("\',\n                autoOpen: false,\n                draggable: false,\n                resizable: false,\n                modal: true,\n                width: 600,\n                buttons: {\n                    \'");

			#line 26 "..\..\Views\TestTemplateCategory\Index.aspx"
 __output.Write(Calvanex.I18N.PlatformShared.Cancel);

			#line default
			#line hidden
			// The script continues with onSubmit. It stops when client validation fails. Otherwise
			// it builds FormData from the inputs; the icon entry is the first selected file. It
			// then removes any earlier icon error block, together with its keyup handler, and
			// disables the clicked button's parent until the request ends.
			__output.Write("\': function () {\n                        $(this).olimpdialog(\'close\');\n                    }\n                }\n            });\n\n            \n        });\n\n        function onSubmit(e) {\n            var dialog = $(\'#edit-dialog\');\n            var form = dialog.find(\'form\');\n\n            if (!form.valid())\n                return false;\n\n            var formData = new FormData();\n\n            formData.append(\'Category.Id\', $(\'#Category_Id\').val());\n            formData.append(\'Category.Name\', $(\'#Category_Name\').val());\n            formData.append(\'Category.IconFile\', $(\'#Category_IconFile\').prop(\'files\')[0]);\n            formData.append(\'Category.IconFileName\', $(\'#Category_IconFileName\').val());\n            formData.append(\'ParentName\', $(\'#parent-category-name\').val());\n\n            var iconSelectInput = $(\'#Category_IconFile\');\n            var prevElements = iconSelectInput.prev();\n            if (prevElements.length > 0 && prevElements[0].id == \'field-error-before\') {\n                $(prevElements[0]).remove();\n                iconSelectInput.off(\'keyup\');\n            }\n\n            $(e.target).parent().prop(\"disabled\", true).addClass(\"ui-olimpbutton-disabled\").addClass(\"ui-state-disabled\");\n\n            jQuery.ajax({\n                url: \'");

			#line 68 "..\..\Views\TestTemplateCategory\Index.aspx"
// Url.Action with only an action name resolves against the current controller.
__output.Write(Url.Action("Edit"));

			#line default
			#line hidden
			// contentType false and processData false let jQuery send the FormData unchanged as
			// multipart, which carries the file. On a truthy successes flag the dialog closes and
			// the table's stored viewModel reloads. Otherwise each error key (Name, Icon or
			// ParentName) is shown at its mapped input. Icon errors also insert a
			// field-error-before block, which the next submit removes. The always handler
			// re-enables the button whether the request succeeds or fails.
			__output.Write("\',\n                data: formData,\n                contentType: false,\n                processData: false,\n                method: \'POST\',\n                type: \'POST\',\n                success: function (response) {\n                    if (response.successes) {\n                        dialog.olimpdialog(\'close\');\n                        $(\'#categories-table\').data(\'viewModel\').reload();\n                    } else {\n\n                        var settings = {\n                            \'Name\': {\n                                inputElement: $(\'#Category_Name\')\n                            },\n                            \'Icon\': {\n                                inputElement: $(\'#Category_IconFile\')\n                            },\n                            \'ParentName\': {\n                                inputElement: $(\'#parent-category-name\'),\n                                positionElement: $(\'#parent-category-name\').parent().parent().parent().parent(),\n                                event: \'autocompleteselect\'\n                            }\n                        };\n\n                        $.each(response.errors, function (k, v) {\n                            showErrorInSelectWindow(settings[k].inputElement, settings[k].positionElement, settings[k].event, v, \'#edit-dialog\')\n\n                            if (k == \"Icon\")\n                                settings[k].inputElement.before(\'<div id=\\\'field-error-before\\\'><span class=\\\'field-validation-error calvanex-validation-error-new-form\\\' style=\\\'white-space: pre-line;\\\'>\' + v + \'</span></div>\');\n                        });\n                    }\n                }\n            })\n            .always(function () {\n                $(e.target).parent().prop(\"disabled\", false).removeClass(\"ui-olimpbutton-disabled\").removeClass(\"ui-state-disabled\");\n            });\n        }\n\n        function showErrorInSelectWindow(inputElement, positionElement, event, message, container) {\n            $.Calvanex.InputValidationError(\n                {\n                    inputElement: inputElement,\n                    positionElement: positionElement,\n                    event: event,\n                    message: message,\n                    container: container,\n                    before: true\n                }\n            );\n        }\n    </script>\n\n\t<div class=\"block\">\t\n\t\t");

			#line 124 "..\..\Views\TestTemplateCategory\Index.aspx"
    // Rows come from GetCategories. The New object is the blank row used when adding, with Id 0
    // and empty strings. Rows sort by Name by default, and paging offers an option to show every
    // row.
    Html.Table(new TableOptions {
			SelectUrl = Url.Action("GetCategories"),

			Adding = new AddingOptions {
				Text = Calvanex.I18N.Calvanex.Courses.AddCategory,
				New = new {
					Id = 0,
					Name = string.Empty,
					ParentName = string.Empty,
					IconFileName = string.Empty
				}
			},

			DefaultSortColumn = "Name",
			PagingAllowAll = true,
			
			Columns = new[] {
				new ColumnOptions("Name", Calvanex.I18N.Domain.TestTemplate.Category, null, true, null),
				new ColumnOptions("ParentName", Calvanex.I18N.Domain.TestTemplate.ParentCategory, null, false, null),
			},

			Actions = new RowAction[] {
				new EditAction("edit-dialog",
					new DialogOptions {
						Title = Calvanex.I18N.Calvanex.Courses.Edit,
						Width = "600px",
						AddingTitle = Calvanex.I18N.Calvanex.Courses.Create
					}
				) {
					// Passed as JavaScript source text that calls the page's onOpen and onSubmit,
					// so those function names must stay in the script above.
					OnOpen = "function(ev) { onOpen(ev); }",
					OnSubmit = "function(ev) { onSubmit(ev); }"
				},
			    new DeleteAction(
					Url.Action("Delete"), 
					Calvanex.I18N.Calvanex.Courses.DeleteCategory,
				    "function getData(row){return {id: row.Id(), name: row.Name(), iconFileName: row.IconFileName()}}")
			}
		}, new { id = "categories-table" });
		
		#line default
		#line hidden
		// Closes the block div that wraps the table.
		__output.Write("</div>\n");
		}
		
		/// <summary>
		/// Builds the content template by installing __Render__bctrl_22 as the render delegate of
		/// the template's container control.
		/// </summary>
		private void __BuildControl__bctrl_22(System.Web.UI.Control __ctrl) {
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_22));
		}

		/// <summary>
		/// Order matters: the tree is built first, then the shared dependencies are registered, and
		/// finally request validation is turned on for input read later.
		/// </summary>
		protected override void FrameworkInitialize() {
			base.FrameworkInitialize();
			this.SetStringResourcePointer(global::Calvanex.CoursesManager.Views.TestTemplateCategory.IndexPage.__stringResource, 0);
			this.__BuildControlTree(this);
			this.AddWrappedFileDependencies(global::Calvanex.CoursesManager.Views.TestTemplateCategory.IndexPage.__fileDependencies);
			this.Request.ValidateInput();
		}
		
		/// <summary>
		/// Returns a fixed constant, so every instance reports the same value.
		/// </summary>
		public override int GetTypeHashCode() {
			return 1460936556;
		}
	}
}
#pragma warning restore 1591
