/*
 * Renders the form for uploading a file of test questions for an instruction, together with the
 * script and styles it needs. The form posts multipart data to the TemplateUpload action of the
 * Instructions controller and targets a hidden iframe, so the surrounding page stays in place.
 * Below the file input it lays out a question-count cell and a collapsible error block, and both
 * are written empty here. A jQuery handler toggles the "collapsed" class on that error block, and
 * the closing CSS hides the block's body and flips its icon while the class is present.
 */
namespace Calvanex.Programs.Views.Instructions
{
	using System.Web.Mvc;
	using System.Web.Mvc.Html;
	using System.Web.UI;

	using Calvanex.Programs.ViewModels;

	public class QuestionTmplateUploadUserControl : ViewUserControl<InstructionsTemplateUploadViewModel>
	{
        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Returns the current request's profile; the explicit cast throws
                // InvalidCastException if the configured profile is not a DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected override void Render(HtmlTextWriter output)
        {
            // Runs on document ready and finds its elements through the form id, so the id here,
            // the id in BeginForm and the id in the CSS must stay identical. Calling off("click")
            // first keeps a re-rendered control from stacking a second toggle handler on the same
            // icon.
            output.Write("<script>\n    $(function () {\n\t\t$(\"#question-template-file-from .error-block .show-content-icon\").off(\"click\").on(\"click\", function () {\n\t\t\tvar errorBlock = $(\"#question-template-file-from div.error-block\");\n\n            if (errorBlock.hasClass(\"collapsed\")) {\n                errorBlock.removeClass(\"collapsed\");\n            }\n            else {\n                errorBlock.addClass(\"collapsed\");\n            }\n\t\t});\n    });\n</script>\n\n");

            // Called before BeginForm so the form it opens picks up client-side validation for the
            // File field.
            this.Html.EnableClientValidation();

            // The target must equal the name of the iframe written after the form. The multipart
            // enctype is what makes the browser send the file's content and not just its name.
            // Disposing the form writes the closing tag.
            using (this.Html.BeginForm("TemplateUpload", "Instructions", FormMethod.Post, new { id = "question-template-file-from", target = "qestion-template-file-fake-frame", enctype = "multipart/form-data" }))
            {
                // Sends the model's Id back with the file as a hidden field.
                output.Write(this.Html.HiddenFor(m => m.Id));
                output.Write("\n\t<div class=\"form-content-wrapper\">\n\t\t<div class=\"form-content\">\n\t\t\t<div class=\"template-downlowd-info\">Для загрузки тестовых заданий по инструкции загрузите файл согласно <a href=\"");
                // The link to the template file is resolved inside the Admin area.
                output.Write(this.Url.Action("DownloadTemplate", "Instructions", new { area = "Admin" }));
                output.Write("\">шаблону</a></div>\n\t\t\t<table class=\"form-table form-file-table\">\n\t\t\t\t<tr class=\"first\">\n\t\t\t\t\t<th>");
                output.Write(this.Html.LabelFor(m => m.File));
                output.Write("</th>\n\t\t\t\t\t<td>\n\t\t\t\t\t\t<div class=\"calvanex-validation-error\">");
                output.Write(this.Html.ValidationMessageFor(m => m.File));
                output.Write("</div>\n\t\t\t\t\t\t<div>");
                // TextBoxFor with type "file" turns the bound File property into a file picker,
                // and the label and validation message stay tied to the same model member.
                output.Write(this.Html.TextBoxFor(m => m.File, new { type = "file" }));
                output.Write("</div>\n\t\t\t\t\t</td>\n\t\t\t\t</tr>\n\t\t\t</table>\n\t\t\t<div class=\"template-block\">\n\t\t\t\t<div class=\"question-info-block\">\n\t\t\t\t\t<table class=\"form-table\">\n\t\t\t\t\t\t<tr class=\"first\">\n\t\t\t\t\t\t\t<th>Загружено тестовых заданий:</th>\n\t\t\t\t\t\t\t<td id=\"question-count-td\"></td>\n\t\t\t\t\t\t</tr>\n\t\t\t\t\t</table>\n\t\t\t\t</div>\n\t\t\t\t<div class=\"error-block collapsed\">\n\t\t\t\t\t<div class=\"error-main-block\">\n\t\t\t\t\t\t<div>При загрузке возникли ошибки:</div>\n\t\t\t\t\t\t<div class=\"show-content-icon\"></div>\n\t\t\t\t\t</div>\n\t\t\t\t\t<div class=\"error-collapsible-block\"></div>\n\t\t\t\t</div>\n\t\t\t</div>\n\t\t</div>\n\t</div>\n");
            }

            // The hidden iframe receives the form's response, so a submit does not navigate the
            // page. The styles make the form fill its container's height, and the .collapsed rules
            // hide the error details and rotate the icon 180 degrees.
            output.Write("<iframe id=\"qestion-template-file-fake-frame\" name=\"qestion-template-file-fake-frame\" style=\"display: none\"></iframe>\n\n<style>\n\t.template-downlowd-info {\n\t\tfont-family: Arial;\n\t\tfont-size: 14px;\n\t\tfont-weight: normal;\n\t\tfont-stretch: normal;\n\t\tfont-style: normal;\n\t\tline-height: 1.21;\n\t\tletter-spacing: 0.01px;\n\t\ttext-align: left;\n\t\tcolor: #787b80;\n\t\tmargin-bottom: 30px;\n\t}\n\n\t.template-block {\n\t\tpadding-top: 20px;\n\t}\n\n\t.template-block .form-table tr th, .template-block .form-table tr td, .error-main-block {\n\t\tfont-family: Arial;\n\t\tfont-size: 16px;\n\t\tfont-weight: bold;\n\t\tfont-stretch: normal;\n\t\tfont-style: normal;\n\t\tline-height: 1.06;\n\t\tletter-spacing: 0.02px;\n\t\ttext-align: left;\n\t\tcolor: #212529;\n\t}\n\n\t.form-table.form-file-table {\n\t\tpadding-bottom: 10px;\n\t}\n\n\t.question-info-block .form-table tr th, .question-info-block .form-table tr td {\n\t\tpadding-bottom: 15px;\n\t}\n\n\t.error-collapsible-block .form-table tr th {\n\t\tfont-weight: normal;\n\t\tpadding-top: 10px;\n\t\tpadding-bottom: 10px;\n\t}\n\n\t.error-block.collapsed {\n\t\tpadding-bottom: 7px;\n\t}\n\n\t.error-block.collapsed .error-collapsible-block {\n\t\tdisplay: none;\n\t}\n\n\t.error-block.collapsed .show-content-icon {\n\t\ttransform: rotate(180deg);\n\t}\n\n\t.error-main-block {\n\t\tdisplay: flex;\n\t\tjustify-content: space-between;\n\t}\n\n\t.error-collapsible-block {\n\t\tpadding-left: 27px;\n\t}\n\n\t.error-collapsible-block .form-table {\n\t\tmargin-top: 2px;\n\t}\n\n\t.error-block {\n\t\tborder-bottom: solid 1px #e7e7e7;\n\t\tpadding-top: 15px;\n\t}\n\n\t#question-template-file-from {\n\t\theight: 100%;\n\t}\n\n\t.form-content-wrapper {\n\t\tdisplay: flex;\n\t\tflex-flow: column;\n\t\theight: 100%;\n\t}\n\n\t.form-content {\n\t\tflex: 0 1 auto;\n\t}\n\n\t.loader-wrapper {\n\t\tflex: 1 1 auto;\n\t\tposition: relative;\n\t}\n\n\t.loader-block {\n\t\tposition: relative;\n\t\ttop: calc(50% - 16px);\n\t\tleft: calc(50% - 16px);\n\t}\n</style>");
        }
    }
}
