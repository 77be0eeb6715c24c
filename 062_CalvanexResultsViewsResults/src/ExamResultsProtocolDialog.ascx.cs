/*
 * Renders three Results views: a protocol dialog whose form posts a protocol number and date to
 * GetExamJournal, the Index page that fills three master-page content slots with a style block,
 * client script and content, and an upload dialog that posts a name and template file through a
 * hidden iframe. Each class sets its virtual path in the constructor. FrameworkInitialize then
 * builds its control tree, either by attaching a render delegate or by adding literal and
 * templated children. Rendering writes markup straight to the HtmlTextWriter, mixed with HTML
 * helper output. The Index script keeps the selected journal rows in localStorage, and the upload
 * dialog reads a JSON reply from the iframe to report the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Calvanex.Core.Mvc;

namespace Calvanex.Results.Views.Results
{
    /// <summary>
    /// Dialog form bound to ExamJournalViewModel; all of its markup is written by __RenderTree.
    /// </summary>
    public class ExamResultsProtocolDialogUserControl : ViewUserControl<Calvanex.Results.ViewModels.ExamJournalViewModel>
    {
        protected HttpApplication ApplicationInstance
        {
            get
            {
                return base.Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// Backed by a static field, so every instance of this control type reads and writes one
        /// shared value.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return ExamResultsProtocolDialogUserControl.__autoHandlers;
            }
            set
            {
                ExamResultsProtocolDialogUserControl.__autoHandlers = value;
            }
        }
        /// <summary>
        /// A direct cast, so it throws InvalidCastException if the context's profile object is not
        /// a DefaultProfile.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)base.Context.Profile;
            }
        }

        /// <summary>
        /// Setting a render delegate means __RenderTree alone produces this control's output in
        /// place of child-control rendering.
        /// </summary>
        private void __BuildControlTree(ExamResultsProtocolDialogUserControl @__ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__RenderTree));
        }

        private void __RenderTree(HtmlTextWriter __output, Control parameterContainer)
        {
            // Turned on before the form opens, so the fields rendered inside the form take part in
            // client validation.
            base.Html.EnableClientValidation();
            // Disposing the MvcForm writes the closing form tag, so the using block brackets
            // exactly the table markup; the form posts to GetExamJournal on Results.
            using (FormExtensions.BeginForm(base.Html, "GetExamJournal", "Results"))
            {
                __output.Write("<table class=\"form-table\">\n\t\t<tr class=\"first\">\n\t\t\t<th>Номер протокола</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                // Each field's validation message is written into its own
                // calvanex-validation-error div, placed above the input.
                __output.Write(ValidationExtensions.ValidationMessageFor(base.Html, m => m.ProtocolNumber));
                __output.Write("</div>\n\t\t\t\t");
                __output.Write(InputExtensions.TextBoxFor(base.Html, m => m.ProtocolNumber));
                __output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr class=\"last\">\n\t\t\t<th>Дата протокола</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">\n\t\t\t\t\t");
                __output.Write(ValidationExtensions.ValidationMessageFor(base.Html, m => m.ProtocolDate));
                __output.Write("\n\t\t\t\t</div>\n\t\t\t\t");
                // ProtocolDate travels in a hidden input marked input-date-value, and the empty
                // input-date div below holds the visible picker; the id is a fresh GUID each
                // render, replacing the id that would come from the property name, so every
                // rendered copy gets a distinct id.
                __output.Write(InputExtensions.HiddenFor<Calvanex.Results.ViewModels.ExamJournalViewModel, System.DateTime>(base.Html, m => m.ProtocolDate, new Dictionary<string, object> { {"class", "input-date-value"}, {"id", Guid.NewGuid()} }));
                __output.Write("\n\t\t\t\t<div class=\"input-date\"></div>\n\t\t\t</td>\n\t\t</tr>\n\t</table>\n\t");
            }
            __output.Write("\n");
        }

        private static bool __initialized;

        static ExamResultsProtocolDialogUserControl()
        {
        }

        /// <summary>
        /// The virtual path is set before FrameworkInitialize runs, so relative paths resolve
        /// against the view's location.
        /// </summary>
        public ExamResultsProtocolDialogUserControl()
        {
            base.AppRelativeVirtualPath = "~/Views/Results/ExamResultsProtocolDialog.ascx";
            if ((ExamResultsProtocolDialogUserControl.__initialized == false))
            {
                ExamResultsProtocolDialogUserControl.__initialized = true;
            }
        }

        private static object __stringResource;

        /// <summary>
        /// The base initialization runs first and the tree is built last, so the render delegate is
        /// in place before the control renders.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(@__stringResource, 0);
            this.__BuildControlTree(this);
        }

        private static int __autoHandlers;
    }
}

namespace Calvanex.Results.Views.Results
{
    public partial class IndexPage : CalvanexViewPage<Calvanex.Results.ViewModels.JournalViewModel>, IRequiresSessionState, IHttpHandler
    {
        protected HttpApplication ApplicationInstance
        {
            get
            {
                return base.Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// Static backing field, so the value is shared by all IndexPage instances.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return IndexPage.__autoHandlers;
            }
            set
            {
                IndexPage.__autoHandlers = value;
            }
        }
        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)base.Context.Profile;
            }
        }

        /// <summary>
        /// The master page is assigned here, during FrameworkInitialize, which comes before PreInit
        /// ends, the latest point at which MasterPageFile may be set; the three templates fill the
        /// master's Css, Js and Content placeholders.
        /// </summary>
        private void __BuildControlTree(IndexPage @__ctrl)
        {
            base.MasterPageFile = "/Views/Shared/Register.master";
            // Runs before any content template is created, so culture settings made during
            // initialization are in effect when the templates render.
            this.InitializeCulture();
            this.AddContentTemplate("Calvanex_Register_Css", new CompiledTemplateBuilder(this.__BuildControl__bctrl_2));
            // Only whitespace literals are added directly to the page between the content
            // templates.
            IParserAccessor @__parser = ((IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Register_Js", new CompiledTemplateBuilder(this.__BuildControl__bctrl_3));
            @__parser.AddParsedSubObject(new LiteralControl("\t\n\n"));
            this.AddContentTemplate("Calvanex_Register_Content", new CompiledTemplateBuilder(this.__BuildControl__bctrl_4));
        }

        /// <summary>
        /// Style template: removes borders and padding from combobox cells nested inside form-table
        /// cells.
        /// </summary>
        private void __BuildControl__bctrl_2(System.Web.UI.Control @__ctrl)
        {
            IParserAccessor @__parser = ((IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new LiteralControl("\n\t<style type=\"text/css\">\n\t\t.form-table td .calvanex-combobox td, .form-table td .calvanex-combobox th\n\t\t{\n\t\t\tborder: none;\n\t\t\tpadding: 0;\n\t\t}\n\t</style>\n"));
        }

        /// <summary>
        /// Writes the page script. The localized titles and the DeleteItems URL are spliced into
        /// the JavaScript text between the literal chunks.
        /// </summary>
        private void __Render__bctrl_3(HtmlTextWriter @__output, Control parameterContainer)
        {
            __output.Write("\n");
            base.Html.EnableClientValidation();
            // Url.Content resolves the leading ~ to the application root. showEvidence runs with
            // this bound to a row object whose fields are called as functions; all four briefing
            // kinds fall through to one case, so 'RepeatedBriefing' gets the Briefing title.
            __output.Write("<script type=\"text/javascript\" src=\"" + base.Url.Content("~/Scripts/jquery.validate.daterange.js") + "\"></script>\n\n<script\ttype=\"text/javascript\">\n" +
                "\tfunction showEvidence() {\n\t\tvar dialog = $('#evidence-dialog'),\n\t\t\ttitle = '';" +
                " \n\t\t\n\t\tswitch(this.MaterialType()) {\n\t\t\tcase 'PrimaryBriefing': \n\t\t\tcas" +
                "e 'RepeatedBriefing': \n\t\t\tcase 'UnscheduledBriefing': \n\t\t\tcase 'DirectedBrief" +
                "ing': \n\t\t\t\ttitle = '");
            __output.Write(Calvanex.Results.I18N.MaterialType.Briefing);
            __output.Write("'; break;\t\t\n\t\t\tcase 'Instruction': title = '");
            __output.Write(Calvanex.Results.I18N.MaterialType.Instruction);
            __output.Write("'; break;\n\t\t\tcase 'Incident': title = '");
            __output.Write(Calvanex.Results.I18N.MaterialType.Incident);
            __output.Write("'; break;\t\t\n\t\t\tcase 'Document': title = '");
            __output.Write(Calvanex.Results.I18N.MaterialType.Document);
            // Evidence images fall back to the default photo. LoginEvidence is used only if that
            // function exists and returns a non-empty value; MaterialEvidence only has to be
            // non-empty. An id such as 42 becomes '/!/evidence/42'. setTitleCheckbox checks the
            // header box only when no row box is unchecked: 5 of 5 checked gives difference 0, so
            // it is checked, and 4 of 5 gives 1, so it is unchecked. With zero rows the difference
            // is also 0, so the header box is checked.
            __output.Write("'; break;\n\t\t}\n\t\n\t    dialog.olimpdialog('option', 'title', title);\n" +
                "\t    var defaultPhoto = '/Content/Images/photo-red.png';\n\t    ko.applyBindings({\n" +
                "\t        workerName: this.WorkerFullName(),\n\t        materialName: this.MaterialName(),\n" +
                "\t        datePassed: this.DatePassed(),\n" +
                "\t\t\tloginEvidence: (this.LoginEvidence && this.LoginEvidence() !== '') ? '/!/evidence/' + this.LoginEvidence() : defaultPhoto,\n" +
                "            materialEvidence: this.MaterialEvidence() !== '' ? '/!/evidence/' + this.MaterialEvidence() : defaultPhoto,\n" +
                "            AttachedBriefingsNames: this.AttachedBriefingsNames(),\n" +
                "            AttachedInstructionsNames: this.AttachedInstructionsNames()\n" +
                "\t    }, dialog[0]);\n\t\t\n\t\tdialog.olimpdialog('open');\n\t}\t\t\n\t\t\n" +
                "    function setTitleCheckbox() {\n" +
                "\t\tvar itemCheckboxes = $(\"#results-form #results table tbody :checkbox\"),\n" +
                "\t\t\tdifference = itemCheckboxes.length - itemCheckboxes.filter(':checked').length;\n\n" +
                "\t\t$('#check-all-briefings').prop('checked', difference === 0);\n\t\t\n\t\treturn true;\n\t}\n\t\t\n" +
                "    function resultsReloaded() {\n        setTitleCheckbox();\n\t}\n\n" +
                "\tfunction handleDeleteItems() {\n" +
                "\t    var checkBriefings = localStorage.getItem('checkBriefings'),\n" +
                "            checkExams = localStorage.getItem('checkExams'),\n" +
                "            checkAdverts = localStorage.getItem('checkAdverts'),\n" +
                "            checkInstructions = localStorage.getItem('checkInstructions');\n\n" +
                "\t    if (!checkBriefings && !checkExams && !checkAdverts && !checkInstructions) {\n" +
                "\t        $.Calvanex.showWarning('Не выбрано ни одной записи в журнале');\n" +
                "\t        return false;\n\t    }\n\n" +
                "\t    if (!checkBriefings)\n\t        checkBriefings = '';\n" +
                "\t    if (!checkExams)\n\t        checkExams = '';\n" +
                "\t    if (!checkAdverts)\n\t        checkAdverts = '';\n" +
                "\t    if (!checkInstructions)\n\t        checkInstructions = '';\n\n" +
                "\t    var itemsForDelete = checkBriefings\n            .concat(checkExams)\n" +
                "            .concat(checkAdverts)\n            .concat(checkInstructions);\n\n" +
                "\t\tif (!confirm('Выбранные записи будут удалены из журнала. Продолжить?'))\n\t\t    return;\n\n" +
                "\t\tlocalStorage.setItem('checkBriefings', '');\n\t\tlocalStorage.setItem('checkExams', '');\n" +
                "\t\tlocalStorage.setItem('checkAdverts', '');\n\t\tlocalStorage.setItem('checkInstructions', '');\n\n" +
                "\t    $.post('");
            // Resolved from the current route, so the post goes to DeleteItems on the controller
            // that served this page.
            __output.Write(base.Url.Action("DeleteItems"));
            // On success the table's view model, kept in jQuery data on #results, reloads its
            // rows. handleExamReport checks only the checkExams key before opening the exam
            // journal dialog. resetDialog clears each datepicker and validation message, calls the
            // native reset on every form, and removes the elements marked temp-external-param.
            __output.Write("', itemsForDelete, function() {\n" +
                "\t        var tableModel = $('#results').data('viewModel');\n" +
                "\t        tableModel.reload();\n" +
                "\t        $.Calvanex.showSuccess('Записи успешно удалены.Удаляются только успешно пройденные материалы.');\n" +
                "\t    });\n\t}\n\n" +
                "\tfunction handleExamReport() {\n\t\tif (! localStorage.getItem('checkExams')) {\n" +
                "\t\t\t$.Calvanex.showWarning('Не выбрано ни одного результата проверки знаний');\n" +
                "\t\t\treturn false;\n\t\t}\n\t\t\n\t\t$('#exam-journal-dialog').olimpdialog('open');\n\t}\n\n" +
                "\tfunction resetDialog(dialog) {\n\t\tvar forms = dialog.find('form');\n" +
                "\t\tforms.find('.input-date').datepicker('setDate', null);\n" +
                "\t\tforms.find('.field-validation-error').empty();\n" +
                "\t\tvar c = forms.length,\n\t\t\tform = null;\n\t\tfor (i = 0; i < c; i++) {\n" +
                "\t\t\tform = forms[i];\n\t\t\tform.reset();\n\t\t}\n" +
                "\t\tforms.find(\".temp-external-param\").remove();\n\t};\n</script>\n");
        }

        /// <summary>
        /// Attaches the script renderer to the Js content slot.
        /// </summary>
        private void __BuildControl__bctrl_3(System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__bctrl_3));
        }

        /// <summary>
        /// Attaches __Render__bctrl_4 as the renderer for the Content slot.
        /// </summary>
        private void __BuildControl__bctrl_4(System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__bctrl_4));
        }

        private static bool __initialized;

        static IndexPage()
        {
        }

        /// <summary>
        /// On the first construction only, wraps the master page and this page as file dependencies
        /// and stores them in a static field that all later instances reuse.
        /// </summary>
        public IndexPage()
        {
            base.AppRelativeVirtualPath = "~/Views/Results/Index.aspx";
            if ((IndexPage.__initialized == false))
            {
                string[] dependencies = new String[2];
                dependencies[0] = "/Views/Shared/Register.master";
                dependencies[1] = "~/Views/Results/Index.aspx";
                IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                IndexPage.__initialized = true;
            }
        }

        private static object __stringResource;

        private static object __fileDependencies;

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(@__stringResource, 0);
            this.__BuildControlTree(this);
            // Registers the master and page files as dependencies of this page, so changes to
            // either one are tracked.
            this.AddWrappedFileDependencies(IndexPage.@__fileDependencies);
        }

        public override int GetTypeHashCode()
        {
            return 624570888;
        }

        private static int __autoHandlers;
    }
}

namespace Calvanex.Results.Views.Results
{
    /// <summary>
    /// Upload dialog bound to UploadJournalDialogViewModel; the file is sent through a hidden
    /// iframe so the page itself never navigates away.
    /// </summary>
    public class UploadJournalDialogUserControl : CalvanexViewUserControl<Calvanex.Results.ViewModels.UploadJournalDialogViewModel>
    {
        protected HttpApplication ApplicationInstance
        {
            get
            {
                return base.Context.ApplicationInstance;
            }
        }
        [Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return UploadJournalDialogUserControl.__autoHandlers;
            }
            set
            {
                UploadJournalDialogUserControl.__autoHandlers = value;
            }
        }
        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)base.Context.Profile;
            }
        }

        /// <summary>
        /// __RenderTree becomes the only output of this control.
        /// </summary>
        private void __BuildControlTree(UploadJournalDialogUserControl @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new RenderMethod(this.__RenderTree));
        }

        private void __RenderTree(HtmlTextWriter __output, Control parameterContainer)
        {
            base.Html.EnableClientValidation();
            // The controller name is read from the current route data, so the form posts to
            // UploadJournal on whichever controller rendered the dialog. Multipart encoding is
            // needed to carry the file, and the target sends the response into the hidden iframe
            // below.
            using (FormExtensions.BeginForm(base.Html, "UploadJournal", ((string)(base.ViewContext.RouteData.Values["controller"])), FormMethod.Post, new { id = "template-journal-from", target = "template-journal-fake-frame", enctype = "multipart/form-data" }))
            {
                // Sent as a form field, because a plain form post through an iframe carries no
                // X-Requested-With request header.
                __output.Write("<input type=\"hidden\" name=\"X-Requested-With\" value=\"IFrame\" />\n\t\n\t<table cla" +
                    "ss=\"form-table\">\n\t\t<tr class=\"first\">\n\t\t\t<th>");
                __output.Write(LabelExtensions.LabelFor(base.Html, m => m.Name));
                __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                __output.Write(ValidationExtensions.ValidationMessageFor(base.Html, m => m.Name));
                __output.Write("</div>\n\t\t\t\t<div>");
                __output.Write(InputExtensions.TextBoxFor(base.Html, m => m.Name));
                __output.Write("</div>\n\t\t\t\t\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr class=\"last\">\n\t\t\t<th>");
                __output.Write(LabelExtensions.LabelFor(base.Html, m => m.TemplateFile));
                __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                __output.Write(ValidationExtensions.ValidationMessageFor(base.Html, m => m.TemplateFile));
                __output.Write("</div>\n\t\t\t\t<div>");
                // The type attribute passed in replaces the helper's default text type, so this
                // renders as a file input named TemplateFile.
                __output.Write(InputExtensions.TextBoxFor(base.Html, m => m.TemplateFile, new { type = "file" }));
                __output.Write("</div>\n\t\t\t</td>\n\t\t</tr>\n\t</table>\n\n");
            }
            // The load handler looks for the iframe inside #upload-journal, so this control must
            // be placed inside that element. A body that is not JSON is shown as an error. A
            // success status appends an option built from journal.value and journal.name to
            // #JournalFileName, if journal is present, and shows the message; any other truthy
            // status shows the message as an error. In every case the in-progress flag is cleared,
            // the dialog buttons are enabled again, and the dialog closes.
            __output.Write("<iframe id=\"template-journal-fake-frame\" name=\"template-journal-fake-frame\" style=\"di" +
                "splay: none\"></iframe>\n\n<script>\n    $(function () {\n        var uploadDialog = $(" +
                "\"#upload-journal\"),\n            iframe = uploadDialog.find('iframe');\n\n        iframe." +
                "load(function() {\n            var doc = $.browser.msie\n                    ? docume" +
                "nt.frames[iframe[0].name].document\n                    : iframe[0].contentDocument," +
                "\n                content = doc.body.innerText || doc.body.textContent,\n            " +
                "    text;\n\n            try {\n                text = $.parseJSON(content);\n       " +
                "     } catch (e) {\n                $.Calvanex.showError(content);\n            }\n\n            " +
                "if (text) {\n                if (text.status === \"success\") {\n                    " +
                "if (text.journal) {\n                        $('#JournalFileName').append($(\"<option" +
                "></option>\")\n                            .attr(\"value\", text.journal.value)\n      " +
                "                      .text(text.journal.name));\n                    }\n\n             " +
                "       $.Calvanex.showSuccess(text.message);\n                } else if (text.status) {" +
                "\n                    $.Calvanex.showError(text.message);\n                }\n            }" +
                "\n\n            uploadDialog.data('in-progress', false)\n                .parent()" +
                ".find('.calvanex-dialog-buttonpane button')\n                .olimpbutton('option', 'dis" +
                "abled', false);\n            uploadDialog.olimpdialog('close');\n        });\n    }" +
                ");\n</script>");
        }

        private static bool __initialized;

        static UploadJournalDialogUserControl()
        {
        }

        public UploadJournalDialogUserControl()
        {
            // The virtual path must be set before FrameworkInitialize builds the render delegate.
            base.AppRelativeVirtualPath = "~/Views/Results/UploadJournalDialog.ascx";
            if ((UploadJournalDialogUserControl.__initialized == false))
            {
                UploadJournalDialogUserControl.__initialized = true;
            }
        }

        private static object __stringResource;

        /// <summary>
        /// The base initialization runs before the tree is built, so the delegate is attached to a
        /// control that is already initialized.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(@__stringResource, 0);
            this.__BuildControlTree(this);
        }

        private static int __autoHandlers;
    }
}
