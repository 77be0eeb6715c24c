/*
 * Renders the backup and restore page inside the shared server-management master page.
 * FrameworkInitialize sets the master file and culture, then registers two content templates whose
 * builders attach render delegates. The script placeholder only switches on client validation. The
 * content placeholder writes localized headings and tips around the Backup partial and the output
 * of the Restore child action.
 */
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.ServerManagement.ViewModels;
using Calvanex.I18N;
using I18NText = Calvanex.I18N.Calvanex;

namespace Calvanex.ServerManagement.Views.Backup
{
    public class IndexPage : CalvanexViewPage<BackupIndexViewModel>
    {
        private const string MasterPage = "/Views/Shared/ServerManagement.master";

        public IndexPage()
        {
            AppRelativeVirtualPath = "~/Views/Backup/Index.aspx";
        }

        /// <summary>
        /// MasterPageFile is assigned here, before PreInit, because Web Forms only applies a master
        /// page set at that stage. Request input is validated after the templates are registered.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            MasterPageFile = MasterPage;
            InitializeCulture();
            AddContentTemplate("Calvanex_ServerManagement_Js", new CompiledTemplateBuilder(BuildScripts));
            AddContentTemplate("Calvanex_ServerManagement_Content", new CompiledTemplateBuilder(BuildContent));

            Request.ValidateInput();
        }

        private void BuildScripts(Control container)
        {
            container.SetRenderMethodDelegate(RenderScripts);
        }

        private void BuildContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderContent);
        }

        private void RenderScripts(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            // Writes no markup of its own. It sets the client-validation flag on this request's
            // view context so that validation helpers rendered later emit client-side rules.
            Html.EnableClientValidation();
        }

        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n        <h1>");
            output.Write(I18NText.Backup.BackupTitle);
            output.Write("</h1>\n" +
                         "        <div id=\"backup-tip\" class=\"tip block\">");
            output.Write(I18NText.Backup.BackupTip);
            output.Write("</div>\n" +
                         "\n" +
                         "        <div id=\"backupform\" class=\"block\">\t\n" +
                         "\t\t    ");

            // The Backup partial receives this page's whole BackupIndexViewModel. The restore
            // section below uses a separate action with its own model instead.
            Html.RenderPartial("Backup", Model);

            output.Write("</div>\t\n" +
                         "\n" +
                         "\t    <h1>");
            output.Write(I18NText.Backup.RestoreTitle);
            output.Write("</h1>\t\n" +
                         "\t    <div class=\"tip\">");
            output.Write(I18NText.Backup.RestoreTip);
            output.Write("</div>\n" +
                         "\n" +
                         "\t    <div id=\"restoreform\" class=\"block\">\t\n" +
                         "\t\t    ");

            // RenderAction runs the Restore action of the current controller as a child request
            // and writes its view output here.
            Html.RenderAction("Restore");

            output.Write("</div>\n");
        }
    }
}
