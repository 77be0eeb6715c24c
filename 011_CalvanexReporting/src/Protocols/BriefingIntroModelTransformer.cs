/*
 * Turns a briefing-results request carried on an OrlModel into a new OrlModel that holds header
 * values and the matching briefing intro results. The request either selects every row that
 * matches its column filters, range and sort order, or lists result ids explicitly. In both cases
 * a disconnected repository over a session-manager connection reads the rows.
 */
using Calvanex.Domain.Common;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Reporting.Orl;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Catalogue.Catalogue;
using JALNOTIX.Core.Data.NHibernate;
using System.Linq;

namespace Calvanex.Reporting.Protocols
{
    public class BriefingIntroModelTransformer: IModelTransformer
    {
        /// <summary>
        /// Returns null when the incoming model carries no briefing request. Otherwise the returned
        /// model is a fresh instance, so values already set on the input model are not carried into
        /// it.
        /// </summary>
        public OrlModel Transform(OrlModel orlModel)
        {
            var protocolConnection = new NativeDbConnectionBasedOnSessionManager();

            var model = orlModel.BriefingResultsModel;

            if (model == null)
                return null;

            var repo = new DisconnectedBriefingIntroResultRepository(protocolConnection);

            BriefingIntroResultFilter filter;

            // With AllEntities set, the selection is described by the column filters, the range
            // and the sort. Otherwise only the listed result ids select rows, and both range
            // bounds are cleared.
            if (model.AllEntities)
                filter = new BriefingIntroResultFilter
                {
                    //filter data
                    FullNameFilter = model.FullNameFilter,
                    BirthDateFilter = model.BirthDateFilter,
                    CompanyFilter = model.CompanyFilter,
                    SubdivisionFilter = model.SubdivisionFilter,
                    PlacementFilter = model.PlacementFilter,
                    AppointmentFilter = model.AppointmentFilter,
                    NumberFilter = model.NumberFilter,
                    BriefingStartFilter = model.BriefingStartFilter,
                    BriefingEndFilter = model.BriefingEndFilter,
                    BriefingNameFilter = model.BriefingNameFilter,
                    // additional data
                    RangeBegin = model.RangeBegin,
                    RangeEnd = model.RangeEnd,
                    AllEntities = model.AllEntities,
                    SortOption = new SortOptions { SortAsc = model.SortAsc, SortByColumn = model.SortColumn }
                };
            else
                filter = new BriefingIntroResultFilter
                {
                    BriefingIntroResultIds = model.BriefingResults.ToArray(),
                    RangeBegin = null,
                    RangeEnd = null
                };

            // Company, subdivision and instructor name are copied from the request as given; only
            // BriefingResults is read from the database, using the filter built above.
            var orlModelIntro = new OrlModel()
            {
                Values =
                {
                    ["Company"] = model.Company,
                    ["CompanySubdivision"] = model.CompanySubdivisionForBriefing,
                    ["InstructorName"] = model.InstructorName,
                    ["BriefingResults"] = repo.GetAll(filter),
                }
            };
            return orlModelIntro;
        }
    }
}
