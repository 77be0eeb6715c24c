/*
 * Builds the study flow list page inside a shared master page by filling two content placeholders
 * during framework initialization. One placeholder gets a fixed style block. The other is written
 * directly at render time as a loader script, a table element with a localized heading and the
 * current UI culture, and platform extensions.
 */
namespace Calvanex.StudyFlows.Views.StudyFlow
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Web.UI;

    using Calvanex.Core.Mvc;
    using Calvanex.I18N;
    using Calvanex.UI.Helpers;

    using JALNOTIX.Core;

    public class IndexPage : CalvanexViewPage
    {
        private const string MasterPage = "/Views/Shared/Register.master";

        public IndexPage()
        {
            this.AppRelativeVirtualPath = "~/Views/StudyFlow/Index.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            this.MasterPageFile = MasterPage;
            this.InitializeCulture();

            // These names must match content placeholder IDs declared by the master page.
            this.AddContentTemplate("Calvanex_Register_Css", new CompiledTemplateBuilder(this.BuildCss));
            this.AddContentTemplate("Calvanex_Register_Content", new CompiledTemplateBuilder(this.BuildContent));

            this.Request.ValidateInput();
        }

        private void BuildCss(Control container)
        {
            container.Controls.Add(new LiteralControl(
                "\n    <style>\n        .hide-elements {\n            display: none;\n        }\n    </style>\n"));
        }

        private void BuildContent(Control container)
        {
            // The container writes its markup through RenderContent at render time instead of
            // rendering child controls.
            container.SetRenderMethodDelegate(this.RenderContent);
        }

        private void RenderContent(HtmlTextWriter output, Control container)
        {
            // An event detail of "requestPending" shows the loader, "requestDone" hides it, and
            // any other value changes nothing.
            output.Write("\n    <script>\n        window.addEventListener('studyFlowTableReqStatusChanged', function (event) {\n            if (event.detail == \"requestPending\") {\n                $.Calvanex.showLoader();\n            }\n            else if (event.detail == \"requestDone\") {\n                $.Calvanex.hideLoader();\n            }\n        });\n    </script>\n\n    <calvanex-studyflow-table heading=\"");
            output.Write(global::Calvanex.I18N.Calvanex.StudyFlow.StudyFlows);
            output.Write("\" locale=\"");
            // For a "de-DE" UI culture, the element gets locale="de-DE".
            output.Write(CultureInfo.CurrentUICulture.Name);
            output.Write("\"></calvanex-studyflow-table>\n\n    ");

            // The css extension path is rendered after the table element and before the table's
            // main extension path.
            this.Platform.RenderExtensions("/studyflow-table/css");
            this.Platform.RenderExtensions("/studyflow-table");
        }
    }
}
