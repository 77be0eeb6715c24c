/*
 * Binds the model by deserializing a JSON request body into the bound model type with
 * ServiceStack.Text; any other content type binds to null.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace JALNOTIX.Core.Web.Mvc
{
  public class JsonModelBinder : IModelBinder
  {
    public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
    {
      if (!controllerContext.HttpContext.Request.ContentType.StartsWith("application/json", StringComparison.OrdinalIgnoreCase))
        return null;

      var input = controllerContext.HttpContext.Request.InputStream;
      // Rewinds the stream first, since the body may already have been read.
      input.Seek(0, System.IO.SeekOrigin.Begin);
      return ServiceStack.Text.JsonSerializer.DeserializeFromStream(bindingContext.ModelType, input);
    }
  }
}
