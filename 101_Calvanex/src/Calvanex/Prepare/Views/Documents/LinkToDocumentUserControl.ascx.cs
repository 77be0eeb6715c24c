/*
 * Renders a link that opens the Documents Index action in a new window, with the whole model
 * passed as route values. It also writes a script that applies the olimpbutton plugin to the link
 * and removes the padding-at-bottom class that the paged reader view adds.
 */
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Prepare.ViewModels;
using Texts = Calvanex.I18N.Calvanex;

namespace Calvanex.Prepare.Views.Documents
{
    public class LinkToDocumentUserControl : CalvanexViewUserControl<MaterialViewModel>
    {
        public LinkToDocumentUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Documents/LinkToDocument.ascx";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(@"<div class=""no-doc-heading-wrapper"">
    <div class=""no-doc-heading"">
        <a id=""doc-link"" target=""_blank"" href=""");
            writer.Write(Url.Action("Index", "Documents", Model));
            writer.Write("\">");
            writer.Write(Texts.Documents.OpenDocumentInNewWindow);
            writer.Write(@"</a>
    </div>
</div>

<script type=""text/javascript"">
    $(function() {
        $(""#doc-link"").olimpbutton();
        $(""#doc-content-parent"").removeClass(""padding-at-bottom"");
    })
</script>");
        }
    }
}
