/*
 * Puts prepare results with their themes into the model under "PrepareResults". The value is an
 * empty list when there is no protocol model, or when it names no results and does not request all
 * entities; otherwise the themes repository is queried with the protocol model. The received model
 * instance is changed and returned, not copied.
 */
using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.LearningCenter;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Reporting.Orl;



namespace Calvanex.Reporting.Reports
{
    public class PrepareResultWithThemesModelTransformer : IModelTransformer
    {
        public OrlModel Transform(OrlModel orlModel)
        {
            var protocolModel = orlModel.PrepareResultsProtocolModel;
            // && binds tighter than ||, so only a missing protocol model, or no listed results
            // together with AllEntities false, gives the empty list.
            if (protocolModel == null || protocolModel.PrepareResults == null && protocolModel.AllEntities == false)
            {
                orlModel.Values["PrepareResults"] = new List<PrepareResultWithThemesForReport>();
            }
            else
            {
                var connection = new NativeDbConnectionBasedOnSessionManager();
                var prepareResultRepository = new DisconnectedPrepareResultWithThemesForReportRepository(connection);
                orlModel.Values["PrepareResults"] = prepareResultRepository.GetAll(protocolModel);
            }

            return orlModel;
        }
    }
}
