using System;
using System.Web;
using System.Web.Mvc;

namespace Calvanex.Reporting.Orl
{
	/// <summary>
	/// Результат выполнения отчета
	/// </summary>
	public class OrlReportResult : ActionResult
	{
		/// <summary>
		/// Создает экземпляр класса
		/// </summary>
		/// <param name="dom"></param>
		/// <param name="model"></param>
		public OrlReportResult(OrlDomProvider dom, OrlModel model)
		{
			_dom = dom;
			_model = model;
		}

		/// <summary>
		/// Выполняет результат выполнения отчета
		/// </summary>
		/// <param name="context">Описывает контекст контроллера</param>
		public override void ExecuteResult(ControllerContext context)
		{
			if (context == null) throw new ArgumentNullException("context");

			HttpResponseBase response = context.HttpContext.Response;
			// Headers are set before Execute because the interpreter writes directly into the
			// response stream. Octet-stream with an attachment disposition makes the browser save
			// the download as report.xml.
			response.ContentType = "application/octet-stream";
			response.AddHeader("Content-Disposition", "attachment; filename=report.xml");
			var interpreter = new OrlInterpreter(_dom);
			interpreter.Execute(_model, response.OutputStream);
		}

		OrlDomProvider _dom;
		OrlModel _model;
	}
}
