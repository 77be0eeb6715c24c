/*
 * Calls the knowledge-control schedule endpoints: fetching schedules for employees, counting them,
 * and filtering schedules. Each operation passes its request to MakeRequest with a lambda that
 * POSTs it to a route under the knowledge-control segment and returns the matching typed response.
 */
using Calvanex.Service.Contract.KnowledgeControl.Schedule.FilterSchedule;
using JALNOTIX.Core.ServiceStack.ServiceClient;
using Calvanex.Service.Contract.KnowledgeControl.Schedule.ForEmployee;

using ServiceStack.ServiceClient.Web;

namespace Calvanex.Service.Client
{
    public class ScheduleServiceClient : ServiceClientBase,
                                         IKnowledgeControlForEmployees,//GetKnowledgeControlForEmployees
                                         IFilterSchedule, ICountKnowledgeControlForEmployees
    {

        public ScheduleServiceClient(string baseUri)
            : base(baseUri, "knowledge-control")
        {
        }

        /// <summary>
        /// Posts to employees/schedule-for under the knowledge-control segment, a sibling of the
        /// count route further down.
        /// </summary>
        public KnowledgeControlForEmployeesResponse Post(GetKnowledgeControlForEmployees request)
        {
            return MakeRequest(request, (uri, r) =>
                                            {

                                                return Post<KnowledgeControlForEmployeesResponse>(
                                                    uri + "/employees/schedule-for",
                                                    r);
                                            });
        }
        /// <summary>
        /// Unlike the two employee routes, filtering lives under the schedule sub-path.
        /// </summary>
        public FilterScheduleResponse Post(FilterSchedule request)
        {
            return MakeRequest(request, (uri, r) =>
            {

                return Post<FilterScheduleResponse>(
                    uri + "/schedule/filter",
                    r);
            });
        }

        /// <summary>
        /// Posts to employees/count-schedule-for, with its own request and response types.
        /// </summary>
        public CountKnowledgeControlForEmployeesResponse Post(CountKnowledgeControlForEmployees request)
        {
            return MakeRequest(request, (uri, r) =>
            {

                return Post<CountKnowledgeControlForEmployeesResponse>(
                    uri + "/employees/count-schedule-for",
                    r);
            });
        }



    }
}
