/*
 * MVC result that streams a generated report as a download: it sets an octet-stream content type
 * and an attachment header named report.xml, then runs OrlInterpreter over the DOM and model,
 * writing directly to the response output stream.
 */
using System.Web.Mvc;

namespace Calvanex.Reporting.Orl
{
    public class OrlReportResult : ActionResult
    {
        private OrlDomProvider _dom;
        private OrlModel _model;

        public OrlReportResult(OrlDomProvider dom, OrlModel model)
        {
            _dom = dom;
            _model = model;
        }

        public override void ExecuteResult(ControllerContext context)
        {
            // Headers are set before execution starts writing to the output stream.
            if (context == null)
                throw new System.ArgumentNullException("context");

            var response = context.HttpContext.Response;
            response.ContentType = "application/octet-stream";
            response.AddHeader("Content-Disposition", "attachment; filename=report.xml");

            var inpt = new OrlInterpreter(_dom);
            inpt.Execute(_model, response.OutputStream);
        }
    }
}
