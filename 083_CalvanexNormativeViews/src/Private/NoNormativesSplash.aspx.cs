/*
 * Renders a static help page inside the Normative master. It shows a header, two help lines with a
 * mail link and an external site link, and a centred image with a localized alt text. All output
 * comes from one render delegate that is attached when the content placeholder is built.
 */
namespace Calvanex.Normative.Views.Private
{
    using global::Calvanex.Core.Mvc;
    using global::Calvanex.I18N;
    using System.Web.UI;
    using NormativeTestStrings = global::Calvanex.I18N.Calvanex.NormativeTest;

    public class NoNormativesSplashPage : CalvanexViewPage
    {
        public NoNormativesSplashPage()
        {
            AppRelativeVirtualPath = "~/Views/Private/NoNormativesSplash.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            MasterPageFile = "/Views/Shared/Normative.master";
            InitializeCulture();
            // Unlike the index page, this page registers no scripts section; only
            // Calvanex_Normative_Content receives output.
            AddContentTemplate("Calvanex_Normative_Content", new CompiledTemplateBuilder(BuildContent));

            Request.ValidateInput();
        }

        private void BuildContent(Control container)
        {
            // The delegate runs only when the master renders the placeholder, not while the page
            // is being built.
            container.SetRenderMethodDelegate(RenderContent);
        }

        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n\n<h1>");
            output.Write(NormativeTestStrings.NormativeHeader);
            output.Write("</h1>\n<div class=\"block\">\n\t<table class=\"form-table\">\t\t\n\t\t<tr class=\"first\">\n\t\t\t<td>");
            output.Write(NormativeTestStrings.Help1);
            output.Write(" <a href=\"mailto:support@vendor.example\">support@vendor.example</a>.</td>\n\t\t</tr>\n\t\t<tr class=\"last\">\n\t\t\t<td>");
            output.Write(NormativeTestStrings.Help2);
            output.Write(" <a target=\"_blank\" href=\"http://www.vendor.example/\">");
            output.Write(NormativeTestStrings.Help3);
            output.Write("</a>.</td>\n\t\t</tr>\n\t</table>\t\n</div>\t\t\n\n<center>\n\t<img src=\"");
            // Url.Content resolves the app-relative image path against the application root, so
            // the image is found whatever virtual directory the site is running under.
            output.Write(Url.Content("~/Content/Images/normsplash.jpg"));
            output.Write("\" \r\n\t\talt=\"");
            output.Write(NormativeTestStrings.TestSuite);
            output.Write("\"\r\n\t\tstyle=\"width: 600px;\" />\n</center>\t\n\n");
        }
    }
}
