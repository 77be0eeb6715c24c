/*
 * HTTP status result that writes a text body after the base has set the status code.
 */
using System.Web.Mvc;

namespace Calvanex.Core.Mvc.Security
{
	public class StatusCodeResultWithText : HttpStatusCodeResult
	{
		private string _text;

		public StatusCodeResultWithText(int code, string text)
			: base(code)
		{
			_text = text;
		}

		public override void ExecuteResult(System.Web.Mvc.ControllerContext context)
		{
			base.ExecuteResult(context);
			context.HttpContext.Response.Write(_text);
		}
	}
}
