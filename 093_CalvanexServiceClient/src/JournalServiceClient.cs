/*
 * Calls the journal endpoints under a knowledge-control/journal segment. Filtering and deletion
 * each go through MakeRequest with a lambda that POSTs the request to the filter or delete route
 * and returns the typed response.
 */
using Calvanex.Service.Contract.KnowledgeControl.Journal;
using JALNOTIX.Core.ServiceStack.ServiceClient;
using ServiceStack.ServiceClient.Web;
namespace Calvanex.Service.Client
{
    public class JournalServiceClient:ServiceClientBase, IJournalService, IJournalDeleteService
    {
        public JournalServiceClient(string baseUri)
            : base(baseUri, "knowledge-control/journal")
        {
        }


        public JournalDataResponse Post(JournalData request)
        {
            return MakeRequest(request, (uri, r) =>
            {

                // Filtering is sent as a POST, so the filter data travels in the request body
                // rather than in the query string.
                return Post<JournalDataResponse>(
                    uri + "/filter",
                    r);
            });
        }

        public DeleteFromJournalResponse Post(DeleteFromJournal request)
        {
            return MakeRequest(request, (uri, r) =>
            {

                return Post<DeleteFromJournalResponse>(
                    uri + "/delete",
                    r);
            });
        }
    }
}
