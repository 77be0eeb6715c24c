/*
 * Renders the form for uploading an instruction file: a name box, a file input, and a collapsible
 * "additionally" block with a repeat checkbox and a profession picker. An inline script uses
 * Knockout to drive the collapse and its localized Hide/Show link text. On submit, the script
 * copies the picker's selected item ids into a hidden field. The framework setup installs
 * __RenderTree as the render delegate, so rendering happens only through that method.
 */
namespace Calvanex.Programs.Views.Instructions
{
	using System;
	using System.Linq.Expressions;
	using System.Web;
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.Mvc.Html;
	using System.Web.Profile;
	using System.Web.UI;
	using System.Web.Security;
	using Calvanex.UI.LearningCenter.Helpers;

	
	public class FileUploadUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Programs.ViewModels.InstructionsFileUploadViewModel>
	{
		static FileUploadUserControl()
		{
		}

		
		
        public	FileUploadUserControl()
        {
			// Ties the control to its view path; the static flag below only records that a first
			// instance was built.
			base.AppRelativeVirtualPath = "~/Views/Instructions/FileUpload.ascx";
			if (!__initialized)
			{
				__initialized = true;
			}
        }	
		private static bool __initialized;
		private static object __stringResource;
		
		/// <summary>
		/// Reads and writes a static field, so the value is shared by every instance of the
		/// control.
		/// </summary>
		[System.Obsolete]		
		protected override int AutoHandlers
		{
			get
			{
				return __autoHandlers;
			}
			set
			{
				__autoHandlers = value;
			}
		}
		private static int __autoHandlers;
		
		protected System.Web.HttpApplication ApplicationInstance
		{
			get
			{
				return this.Context.ApplicationInstance;
			}
		}
		
		protected System.Web.Profile.DefaultProfile Profile
		{
			get
			{
				// The cast throws InvalidCastException if the context profile is of any other
				// type.
				return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
			}
		}
		
		void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
		{
			// The submit handler joins the picker's item ids with "#-#", then cuts the last three
			// characters, which is the trailing separator; ids 4 and 9 give "4#-#9#-#", then
			// "4#-#9". With no items the hidden field is set to an empty string. The afterApply
			// handler collapses the additional block again.
			__output.Write(@"<script>
	$(function () {
		$(""#template-file-from"").submit(function (e) {
			var professionsList = """";

			var professionView = $(""#scrolling-profession-doc-view"")[0];
			var items = professionView.items;

			if (items && items.length > 0) {
				for (var i = 0; i < items.length; i++)
					professionsList += items[i].id + ""#-#"";

				professionsList = professionsList.substring(0, professionsList.length - 3);
			}

			$(""#doc-selected-profesions"").val(professionsList);
		});
        $('#file-upload-dialog').bind('afterApply', function (ev) {
            ko.dataFor($('#additional-block')[0]).expanded(false)
        });
		var additionalBlock = $('#additional-block'),
			editViewModel = {
                IsPeriodic: ko.observable(true),
                expanded: ko.observable(false),
                toggleCollapse: function () {
                    this.expanded(!this.expanded());
                    return false;
                }
			};
        editViewModel.toggleLinkText = ko.computed(function () {
            return this.expanded() ? '");
			// The localized strings are spliced into the JavaScript literal, so the link text
			// flips between Hide and Show as expanded changes.
			__output.Write(Calvanex.Programs.I18N.MaterialSettings.Hide);
			__output.Write("\' : \'");
			__output.Write(Calvanex.Programs.I18N.MaterialSettings.Show);
			__output.Write(@"';
		}, editViewModel);
        ko.applyBindings(editViewModel, additionalBlock[0]);
	});
</script>

");
 
			// The multipart enctype is needed for the file input's contents to be posted; the
			// form's id is the one the submit script listens on.
			base.Html.EnableClientValidation(); using (Html.BeginForm("FileUpload", "Instructions", FormMethod.Post, new { id = "template-file-from", name = "template-file-fake-frame", enctype = "multipart/form-data" })) { 
			__output.Write("\t<table class=\"form-table\">\r\n\t\t<tr class=\"first\">\r\n\t\t\t<th>");
			__output.Write(base.Html.LabelFor(m => m.Instruction.Name));
			__output.Write("</th>\r\n\t\t\t<td>\r\n\t\t\t\t<div class=\"calvanex-validation-error\">");
			__output.Write(base.Html.ValidationMessageFor(m => m.Instruction.Name));
			__output.Write("</div>\r\n\t\t\t\t<div>");
			__output.Write(base.Html.TextBoxFor(m => m.Instruction.Name));
			__output.Write("</div>\r\n\t\t\t</td>\r\n\t\t</tr>\r\n\t\t<tr>\r\n\t\t\t<th>");
			__output.Write(base.Html.LabelFor(m => m.File));
			__output.Write("</th>\r\n\t\t\t<td>\r\n\t\t\t\t<div class=\"calvanex-validation-error\">");
			__output.Write(base.Html.ValidationMessageFor(m => m.File));
			__output.Write("</div>\r\n\t\t\t\t<div>");
			// Passing type=file makes the text box helper emit a file input bound to the File
			// property.
			__output.Write(base.Html.TextBoxFor(m => m.File, new { type="file"}));
			__output.Write("</div>\r\n\t\t\t</td>\r\n\t\t</tr>\r\n\t</table>\r\n\t<br />\r\n\t<div id=\"additional-block\">\r\n\t\t<h1>");
			__output.Write(Calvanex.Programs.I18N.MaterialSettings.Additionally);
			__output.Write(" (<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleLinkText, click: toggleCollapse\"></a>)</h1>\r\n\t\t" +
					"<div class=\"block\">\r\n\t\t\t<table class=\"form-table\" data-bind=\"visible: expanded\">" +
					"\r\n\t\t\t\t<tr class=\"first\">\r\n\t\t\t\t\t<th>");
			__output.Write(base.Html.LabelFor(m => m.Instruction.IsPeriodic, Calvanex.Programs.I18N.MaterialSettings.Repeat));
			__output.Write("</th>\r\n\t\t\t\t\t<td class=\"checkbox\">\r\n\t\t\t\t\t\t<div>\r\n\t\t\t\t\t\t\t");
			// The data_bind key is rendered as a data-bind attribute. On applyBindings, Knockout
			// sets the box from the IsPeriodic observable, which starts as true.
			__output.Write(base.Html.CheckBoxFor(m => m.Instruction.IsPeriodic, new { data_bind = "checked: IsPeriodic" }));
			__output.Write("\r\n\t\t\t\t\t\t</div>\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t<tr class=\"last\">\r\n\t" +
					"\t\t\t\t<th>");
			__output.Write(base.Html.LabelFor(m => m.ProfessionsList));
			__output.Write("</th>\r\n\t\t\t\t\t<td class=\"virtual-scrolling-view\">\r\n\t\t\t\t\t\t");
			// The explicit id is the one the submit script writes the joined profession ids into.
			__output.Write(base.Html.HiddenFor(m => m.ProfessionsList, new { id = "doc-selected-profesions" }));
			__output.Write("\r\n\t\t\t\t\t\t<div class=\"calvanex-validation-error\">");
			__output.Write(base.Html.ValidationMessageFor(m => m.ProfessionsList));
			__output.Write("</div>\r\n\t\t\t\t\t\t");


				// The Id must match the element the submit script reads items from; ViewOnly is
				// passed to the picker as set.
				ScrollingOptions options = new ScrollingOptions()
				{
					Id = "scrolling-profession-doc-view",
					ButtonLinkId = "scrolling-profession-doc-btn",
					ButtonLinkTitle = Calvanex.Programs.I18N.MaterialSettings.SelectProfession,
					ViewOnly = true
				};

				// The picker gets the current UI culture name, such as "en-US".
				options.Locale = System.Globalization.CultureInfo.CurrentUICulture.Name;
				options.Height = 343;

				base.Html.VirtualScrolling(options);



			
			__output.Write("</td>\r\n\t\t\t\t</tr>\r\n\t\t\t</table>\r\n\t\t</div>\r\n\t</div>\r\n");
		}
		 // Runs after the using block has closed the form, so the hidden iframe sits outside it
		 // and shares the form's name value.
		 __output.Write("<iframe id=\"template-file-fake-frame\" name=\"template-file-fake-frame\" style=\"display: none\"></iframe>"); }
		
		void __BuildControlTree(Calvanex.Programs.Views.Instructions.FileUploadUserControl __ctrl)
		{
			// Makes __RenderTree the method that writes this control's markup.
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
		}
		
		protected override void FrameworkInitialize()
		{
			// The base setup runs first, then the string resource pointer is set, and only then is
			// the render delegate attached.
			base.FrameworkInitialize();
			base.SetStringResourcePointer(__stringResource, 0);
			__BuildControlTree(this);
		}
	}
}
#pragma warning restore 1591
