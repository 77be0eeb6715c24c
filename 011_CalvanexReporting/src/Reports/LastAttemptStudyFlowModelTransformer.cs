/*
 * Produces the same attempt monitoring rows as its base class, but reads them from the
 * last-attempt repository. Everything else is inherited unchanged.
 */
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Reporting.Reports
{
    public class LastAttemptStudyFlowModelTransformer : AttemptStudyFlowModelTransformer
    {
        protected override IDisconnectedExamAttemptSchemaRepositoryByStudyFlows GetDisconnectedRepository()
        {
            return new DisconnectedExamLastAttemptSchemaRepositoryByStudyFlows(new NativeDbConnectionBasedOnSessionManager());
        }
    }
}
