/*
 * Loads preparation journal protocols for the preparation monitoring report and stores them in the
 * model under "PreparationMonitoring". The filter fields are copied one-to-one from the model's
 * PreparationMonitoringProtocolModel, and the SNILS value is normalised first.
 */
using Calvanex.Domain.LearningCenter;
using Calvanex.Reporting.Entities;
using Calvanex.Reporting.Orl;
using Calvanex.Reporting.Repositories.Implementations;
using JALNOTIX.Core.Data.NHibernate;
using System.Collections.Generic;

namespace Calvanex.Reporting.Reports
{
    class PreparationMonitoringTransformer : IModelTransformer
    {
        public OrlModel Transform(OrlModel orlModel)
        {
            var model = orlModel.PreparationMonitoringProtocolModel;
            // Without a protocol model the key is still set, to an empty list, so the template
            // always finds a list.
            if (model == null)
            {
                orlModel.Values["PreparationMonitoring"] = new List<PreparationJournalProtocol>();
            }
            else
            {
                var connection = new NativeDbConnectionBasedOnSessionManager();
                var repository = new DisconnectedPreparationJournalRepository(connection);
                var filter = new PreparationJournalProtocolFilter
                {
                    EmployeeFullName = model.EmployeeFullName,
                    CompanyName = model.CompanyName,
                    PlacementName = model.PlacementName,
                    SnilsValue = SnilsTransformer.TransformToUnifiedFormat(model.SnilsValue),
                    Number = model.Number,
                    DateBegin = model.DateBegin,
                    DateEnd = model.DateEnd,
                    GroupIds = model.GroupIds,
                    AppointmentIds = model.AppointmentIds,
                    StudyFlowIds = model.StudyFlowIds,
                    GroupIdsForUser = model.GroupIdsForUser,
                    StudyFlowIdsForUser = model.StudyFlowIdsForUser,
                    RangeBegin = model.RangeBegin,
                    RangeEnd = model.RangeEnd,
                };
                // The repository result is stored as returned, with no further shaping here.
                var journals = repository.GetAll(filter);
                orlModel.Values["PreparationMonitoring"] = journals;
            }

            return orlModel;
        }
    }
}
