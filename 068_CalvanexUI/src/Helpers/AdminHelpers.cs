/*
 * Writes admin-area HTML fragments straight to the view's writer: a subscription banner, the
 * status bar's logout and About links, the node selector partial, plus a string-escaping helper
 * for inline scripts. The banner reads the activation key of the executing module, counts the days
 * left until the licence expires, and writes a grey warning for 0–29 days left or a red notice
 * once it has expired. The Russian text takes its plural word forms from GetSuffixDay and
 * GetSuffixStay. The isAdminPage flag picks between the admin layout, which has a renew link, and
 * the splash layout, which has a close button.
 */
namespace Calvanex.UI.Helpers {
  using System;

  using System.Web.Mvc;
  using System.Web.Routing;

  using JALNOTIX.Core;

  using Calvanex.Core;
  using Calvanex.Core.Security;
  using Calvanex.Core.Mvc;

  using Calvanex.I18N;

  public static class AdminHelpers {
    /// <summary>
    /// Writes nothing unless a subscription key exists and IsNeedBanner accepts the day count;
    /// otherwise exactly one banner div is written, optionally preceded by a close-button script.
    /// </summary>
    public static void TryRenderSubscriptionBanner(this HtmlHelper html, bool isAdminPage = true) {
      var activationNotFound = ((CalvanexModule) PContext.ExecutingModule).Activation.GetActivationKeyInfo();
      if(activationNotFound == null || !activationNotFound.Flags.HasFlag(CalvanexActivationKeyFlags.IsSubscription))
        return;

      // Licence end minus today's date, truncated toward zero by the int cast; expiry tomorrow
      // gives 1, so daysToShow is 2 (today counted), and expiry yesterday gives -1.
      var daysUntilEndSubs = (int) activationNotFound.LicenceExpires.Subtract(DateTime.Now.Date).TotalDays;
      var daysToShow = daysUntilEndSubs + 1;
      // IsNeedBanner is true for every value below 30, negatives included, so only 30 or more days
      // left ends here.
      if(!IsNeedBanner(daysUntilEndSubs))
        return;

      var writer = html.ViewContext.Writer;
      var state = String.Empty;
      var message = String.Empty;
      var icon = String.Empty;
      var stylePage = isAdminPage ? "banner-admin-page" : "banner-splash";
      var styleIcon = isAdminPage ? "banner-admin-indent" : "banner-splash-indent";
      var currentUri = new UrlHelper(html.ViewContext.RequestContext).Action("Generate", "GenerateBinding", new { area = "Admin" });
      // On admin pages the button links to Admin/GenerateBinding/Generate; on the splash page it
      // is the close button that the script below wires up.
      var htmlRefreshBtn = isAdminPage ? "<div class=\"banner-cell\" style=\"width: 161px;\"><a class=\"banner-btn banner-table\" href=\"" + currentUri + "\"><i class=\"banner-refresh-icon banner-cell\"></i><span class=\"banner-cell banner-text\" style=\"font-size: 12px\">Возобновить</span></a></div>" :
                                                               "<div id=\"banner-close-btn\" class=\"banner-cell\" style=\"width: 161px;\"><div class=\"banner-table\"><i class=\"banner-close-icon banner-cell\"></i></div></div>";
      var daysToWarning = 30;

      // Warning range is 0 to 29 days; with 4 days left the text shows 5 and the plural forms for
      // 5.
      if (daysUntilEndSubs >= 0 && daysUntilEndSubs < daysToWarning) {
        var suffixDay = GetSuffixDay(daysToShow, isAdminPage);
        var suffixStay = GetSuffixStay(daysToShow, isAdminPage);
        message = String.Format("Внимание! До завершения оплаченного периода подписки {0} {1} {2}", suffixStay, daysToShow, suffixDay);
        icon = "<i class=\"banner-time-icon\"></i>";
        state = "banner-gray";
        // The script is written before the banner markup but runs in a jQuery ready handler, so
        // #banner-close-btn exists when the click handler is bound.
        if (isAdminPage == false) {
          writer.Write(@"<script type=""text/javascript"">");
          writer.Write(@"$(function(){");
          writer.Write(@"$('#banner-close-btn').on('click', function(){");
          writer.Write(@"$('#banner').hide();");
          writer.Write(@"});");
          writer.Write(@"});");
          writer.Write(@"</script>");
        }
      }

      // Expired case: -3 becomes count 3, giving the "дня" form; on the splash page the close
      // button is dropped, so the red banner cannot be hidden.
      if (daysUntilEndSubs < 0) {

        var count = Math.Abs(daysUntilEndSubs);
        var suffixDay = GetSuffixDay(count, isAdminPage);

        message = String.Format("Оплаченный период подписки завершился {0} {1} назад. Функции системы ограничены!", count, suffixDay);
        icon = "<i class=\"banner-warning-icon\"></i>";
        state = "banner-red";
        if (isAdminPage == false) {
          htmlRefreshBtn = String.Empty;
        }
      }

      writer.Write(String.Format("<div id=\"banner\" class=\"{0} {1}\">", stylePage, state));

      writer.Write("<div class=\"banner-table\" style=\"width: 100%; height: 50px;\">");
      writer.Write(String.Format("<div class=\"banner-cell {0}\">{1}</div>", styleIcon, icon));
      writer.Write(String.Format("<div class=\"banner-cell banner-text\">{0}</div>", message));
      writer.Write(htmlRefreshBtn);
      writer.Write("</div>");

      writer.Write("</div>");
    }

    /// <summary>
    /// The status bar's logout link: a hidden form posting to Auth/Logout, submitted by the link.
    /// </summary>
    public static void RenderLogoutLink(this HtmlHelper html) {
      var writer = html.ViewContext.Writer;
      // The using block has no body: opening it writes the form start tag and disposing it writes
      // the end tag, leaving an empty POST form whose id the logout() script submits.
      using (System.Web.Mvc.Html.FormExtensions.BeginForm(html, "Logout", "Auth", new { returnUrl = string.Empty }, FormMethod.Post, new { id = "logout-form" })) {
      }
      writer.Write("<script type=\"text/javascript\">\n\tfunction logout() { $('#logout-form')[0].submit() }\n\t</script>\n\t\n\t<a class=\"status-link\" href=\"javascript: logout()\">\n\t\t<div class=\"icon icon-exit\"></div>\n\t\t<div class=\"text\">");
      writer.Write(Calvanex.I18N.Calvanex.Admin.Logout);
      writer.Write("</div>\n\t</a>\t\n");
    }

    /// <summary>
    /// The status bar's link to the About page. Only the admin page's form of the link is known:
    /// it is written whatever isSplash says.
    /// </summary>
    public static void RenderAboutLink(this HtmlHelper html, bool isSplash) {
      var writer = html.ViewContext.Writer;
      var url = new UrlHelper(html.ViewContext.RequestContext).Action("Index", "About", new { area = "Admin" });
      writer.Write("<a class=\"status-link\" href=\"" + url + "\">\n\t\t<div class=\"icon icon-about\"></div>\n\t\t<div class=\"text\">");
      writer.Write(Calvanex.I18N.Calvanex.Admin.About);
      writer.Write("</div>\n\t</a>\t\n");
    }

    /// <summary>
    /// The node selector (the shared CalvanexDropdownMenu control), as the main header shows it.
    /// </summary>
    public static void RenderNode(this HtmlHelper html) {
      System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(html, "CalvanexDropdownMenu");
    }

    /// <summary>
    /// The Internet Explorer banner, called beside the subscription banner. Its markup and text are
    /// not in the checkout, so it writes nothing.
    /// </summary>
    public static void RenderIEBanner(this HtmlHelper html, bool isAdminPage = true) {
    }

    /// <summary>
    /// Shares the 30-day threshold with the warning branch; values at or above it mean no banner.
    /// </summary>
    private static bool IsNeedBanner(int subscriptionDays) {
      var daysToWarning = 30;

      return subscriptionDays < daysToWarning;
    }

    /// <summary>
    /// Russian plural of "day": 11–19 always take the genitive plural, otherwise the last digit
    /// decides (21 gives "день", 22 gives "дня", 25 gives "дней"); isAdminPage does not affect the
    /// result.
    /// </summary>
    private static string GetSuffixDay(int days, bool isAdminPage) {

      if (days >= 11 && days <= 19)  return "дней";

      switch (days % 10) {
          case 1: return "день";
          case 2:
          case 3:
          case 4: return "дня";
      }

      return "дней";
    }

    /// <summary>
    /// Matching form of "remains": only a last digit of 1 takes the masculine singular (21 gives
    /// "остался"), and 11 is excluded first so it gets "осталось".
    /// </summary>
    private static string GetSuffixStay(int days, bool isAdminPage) {

      if (days == 11)  return "осталось";

      switch (days % 10) {
        case  1: return "остался";
        case  2: return "осталось";
      }

      return "осталось";
    }

    /// <summary>
    /// The text for a single- or double-quoted script string: backslashes and quotes escaped.
    /// </summary>
    public static string ReplaceQuotesAndBackslashes(string text) {
      if (string.IsNullOrEmpty(text))
        return text;

      // Backslashes are doubled first so that the backslashes added before quotes are not doubled
      // again; a'b"c becomes a\'b\"c.
      return text.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"");
    }
  }
}
