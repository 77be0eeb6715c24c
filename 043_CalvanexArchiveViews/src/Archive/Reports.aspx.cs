/*
 * Renders the reports page inside the monitoring master page. The single content template first
 * renders the web-components extensions. It then writes a calvanex-modal-confirm element for
 * confirming template deletion, filled with localized button and message texts and the current UI
 * culture name. Last it writes, at that spot, the output of the ReportManager controller's Index
 * child action.
 */
using System;
using Calvanex.Core.Mvc;
using System.Globalization;
using Calvanex.UI.Helpers;
using System.Web.UI;
using System.Web.Mvc.Html;
using PlatformStrings = Calvanex.I18N.PlatformShared;
using TemplateStrings = Calvanex.I18N.Calvanex.Templates;

namespace Calvanex.Archive.Views.Archive
{
    public class ReportsPage : CalvanexViewPage
    {
        private const string MonitoringMasterPage = "/Views/Shared/Monitoring.master";

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = MonitoringMasterPage;
            InitializeCulture();
            AddContentTemplate("Calvanex_Monitoring_Content", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderContent)));
            Request.ValidateInput();
        }

        private void RenderContent(HtmlTextWriter writer, Control container)
        {
            writer.Write("\n    ");
            Platform.RenderExtensions("/valritia-webcomponents");

            // The attribute values are concatenated without encoding. The locale is whatever
            // CultureInfo.CurrentUICulture is at render time.
            writer.Write(
                "<calvanex-modal-confirm\r\n" +
                "        id=\"modalDeleteTemplateConfirmWrapper\"\r\n" +
                "        modal-id=\"modalDeleteTemplateConfirm\"\r\n" +
                "        message=\"" + TemplateStrings.ConfirmDelete + "\"\r\n" +
                "        optional-message=\"" + PlatformStrings.ConfirmAction + "\"\r\n" +
                "        locale=\"" + CultureInfo.CurrentUICulture.Name + "\"\r\n" +
                "        cancel-button-title=\"" + PlatformStrings.Back + "\"\r\n" +
                "        confirm-button-title=\"" + TemplateStrings.Delete + "\">\n" +
                "    </calvanex-modal-confirm>\n\n    ");

            // RenderAction runs the child action and writes its output straight to the response,
            // after the modal markup.
            Html.RenderAction("Index", "ReportManager");
        }
    }
}
