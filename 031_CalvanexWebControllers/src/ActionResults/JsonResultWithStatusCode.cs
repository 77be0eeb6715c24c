using System.Web.Mvc;
using JALNOTIX.Core.Web.Mvc;

namespace Calvanex.Web.Controllers.ActionResults
{
    /// <summary>
    /// The platform's JSON result answered with the given HTTP status code (the prefab API
    /// results: 200, 201, 400, 404, 500 with their data). GET requests are allowed.
    /// </summary>
    public class JsonResultWithStatusCode : ServiceStackJsonResult
    {
        private readonly int _statusCode;

        public JsonResultWithStatusCode(int statusCode, object data)
        {
            _statusCode = statusCode;
            Data = data;
            JsonRequestBehavior = JsonRequestBehavior.AllowGet;
        }

        public override void ExecuteResult(ControllerContext context)
        {
            context.HttpContext.Response.StatusCode = _statusCode;
            base.ExecuteResult(context);
        }
    }
}
