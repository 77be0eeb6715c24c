/*
 * Renders a breadcrumb trail as raw HTML. It puts a divider before every crumb, except for the
 * first crumb when the integration state is Integrated. In that state no home link is drawn
 * either. Available crumbs become encoded links, and unavailable ones become plain "active" text.
 */
using System.Web;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Domain.Exam.NHibernate.Auth;
using Calvanex.Prepare.ViewModels;
using Calvanex.Web.Controllers.Learning;

namespace Calvanex.Prepare.Views.Shared {
    public class ShowAlternativeBreadcrumbUserControl : IntegratableUserControl<ContentShowAlternativeBreadcrumbViewModel> {
        public ShowAlternativeBreadcrumbUserControl() {
            AppRelativeVirtualPath = "~/Views/Shared/ShowAlternativeBreadcrumb.ascx";
        }

        protected override void Render(HtmlTextWriter writer) {
            // Outside integration the home link counts as the first item, so every crumb gets a
            // divider. For example, three crumbs give: home, divider, crumb, divider, crumb,
            // divider, crumb.
            var needDivider = IntegrationContext.IntegrationState != IntegrationAuthorizationContextState.Integrated;
            if (needDivider) {
                writer.Write("<a href=\"/\"><div class=\"homepage\"></div></a>\n");
            }

            foreach (var crumb in ((ContentShowBreadcrumbViewModel)Model).Breadcrumbs) {
                if (needDivider) {
                    // The divider style follows the crumb it precedes: an unavailable crumb gets
                    // the active-divider class.
                    if (crumb.IsAvailable) {
                        writer.Write("<div class=\"divider\"></div>\n\t\t");
                    } else {
                        writer.Write("<div class=\"active-divider\"></div>\n\t\t");
                    }
                } else {
                    // When integrated, the first crumb has nothing before it, and only the crumbs
                    // after it get dividers.
                    needDivider = true;
                }

                if (crumb.IsAvailable) {
                    writer.Write("<span>\n\t\t\t<a class=\"text\" href=\"");
                    // The link and text are attribute-encoded and HTML-encoded before being
                    // written into the markup.
                    writer.Write(HttpUtility.HtmlAttributeEncode(crumb.Link));
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode(crumb.Text));
                    writer.Write("</a>\n\t\t</span>\n\t");
                } else {
                    writer.Write("<span class=\"active text\">\n\t\t\t");
                    writer.Write(HttpUtility.HtmlEncode(crumb.Text));
                    writer.Write("\n\t\t</span>\n\t");
                }
            }
        }
    }
}
