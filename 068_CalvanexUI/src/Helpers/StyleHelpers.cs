namespace Calvanex.UI.Helpers {
  using System;
  using System.Web.Mvc;

  using Calvanex.Domain.LearningCenter;
  using Calvanex.Configuration;

  public static class StyleHelpers {
    public static void RenderCustomStyles(this HtmlHelper helper) {
      var configuration = Config.Get<CalvanexConfiguration>();
      var customStyles = configuration.CustomStyles;
      
      // Replacement is skipped for null or blank styles, which are written as an empty style
      // block.
      if (!String.IsNullOrWhiteSpace(customStyles))
        customStyles = customStyles.Replace("{calvanex-path}",
          GetRequestUrlBase(helper.ViewContext.RequestContext.HttpContext.Request.Url));
      
      var writer = helper.ViewContext.Writer;

      writer.Write(@"<style type=""text/css"">");
      writer.Write(customStyles);
      writer.Write("</style>");
    }

    public static string GetRequestUrlBase(this Uri requestUrl) {
      var uriBuilder = new UriBuilder
      {
        Scheme = requestUrl.Scheme,
        Host = requestUrl.Host,
        Port = requestUrl.Port
      };


      return uriBuilder.Uri.ToString();
    }
  }
}
