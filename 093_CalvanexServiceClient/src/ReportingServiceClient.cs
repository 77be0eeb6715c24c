/*
 * Requests report generation by POSTing the request through MakeRequest to the reports/generate
 * segment under the base URI.
 */
using System.IO;
using Calvanex.Service.Contract.ReportingService;
using JALNOTIX.Core.ServiceStack.ServiceClient;

using ServiceStack.ServiceClient.Web;

namespace Calvanex.Service.Client
{
    public class ReportingServiceClient:ServiceClientBase,
                                        IReportingService
    {
        public ReportingServiceClient(string baseUri)
            : base(baseUri, "reports/generate")
        {
        }

        public Stream Post(GenerateReport request)
        {
            return MakeRequest(request, (uri, r) =>
            {
                // The response is typed as a Stream rather than a DTO, so the caller gets the raw
                // report body and must read and dispose of it.
                return Post<Stream>(uri, r);
            });
        }
    }
}
