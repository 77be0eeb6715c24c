/*
 * JSON action result that writes Data to the response with ServiceStack.Text, keeping JsonResult's
 * GET guard, content type and encoding handling.
 */
using System;
using System.Web;
using System.Web.Mvc;
using ServiceStack.Text;

namespace JALNOTIX.Core.Web.Mvc
{
  public class ServiceStackJsonResult : JsonResult
  {
    public override void ExecuteResult(ControllerContext context)
    {
      if (context == null)
        throw new ArgumentNullException("context");

      var httpMethod = context.HttpContext.Request.HttpMethod;
      if (JsonRequestBehavior == JsonRequestBehavior.DenyGet && String.Equals(httpMethod, "GET", StringComparison.OrdinalIgnoreCase))
        throw new InvalidOperationException("Use JsonRequestBehavior.AllowGet to allow Json by Get requests");

      var response = context.HttpContext.Response;
      // An empty or null ContentType falls back to application/json; when Data is null, only the
      // headers are set and the body stays empty.
      response.ContentType = String.IsNullOrEmpty(ContentType) ? "application/json" : ContentType;
      if (ContentEncoding != null)
        response.ContentEncoding = ContentEncoding;
      if (Data != null)
      {
        JsConfig.ExcludeTypeInfo = true;
        JsonSerializer.SerializeToWriter(Data, response.Output);
      }
    }

    public ServiceStackJsonResult() { }
  }
}
