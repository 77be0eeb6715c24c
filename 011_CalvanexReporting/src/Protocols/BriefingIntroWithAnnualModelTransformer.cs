/*
 * Builds the report model for briefing-intro results. It reads the incoming BriefingResultsModel,
 * turns it into a BriefingIntroResultFilter, queries a repository over a native database
 * connection, and returns a new OrlModel holding three header values and the projected result
 * rows. The filter takes one of two shapes: the grid's filters, paging range and sort when all
 * entities are wanted, or an explicit id list otherwise.
 */
namespace Calvanex.Reporting.Protocols
{
    using System.Linq;
    using Calvanex.Domain.LearningCenter.Repositories.Implementations;
    using System.Web.Mvc;

    using JALNOTIX.Core.Data.NHibernate;

    using Calvanex.Domain.Common;
    using Calvanex.Reporting.Orl;

    public class BriefingIntroWithAnnualModelTransformer : IModelTransformer
    {
        public OrlModel Transform(OrlModel orlModel)
        {
            // The connection manager is created before the null check, so it also exists on the
            // early-return path; the repository below runs its GetAll query through it.
            var nativeDbConnectionBasedOnSessionManager = new NativeDbConnectionBasedOnSessionManager();

            // Without briefing results there is nothing to report, and callers receive null rather
            // than an empty model.
            if (orlModel.BriefingResultsModel == null)
            {
                return null;
            }

            var briefingIntroResultRepository = new DisconnectedBriefingIntroResultWithAnnualRepository(nativeDbConnectionBasedOnSessionManager);
            BriefingIntroResultFilter briefingIntroResultParams;

            // When AllEntities is set, the selection is rebuilt from the grid's filter fields,
            // range and sort columns instead of from ids, so it matches whatever the grid shows.
            if (orlModel.BriefingResultsModel.AllEntities)
            {
                briefingIntroResultParams = new BriefingIntroResultFilter
                {
                    FullNameFilter = orlModel.BriefingResultsModel.FullNameFilter,
                    BirthDateFilter = orlModel.BriefingResultsModel.BirthDateFilter,
                    CompanyFilter = orlModel.BriefingResultsModel.CompanyFilter,
                    SubdivisionFilter = orlModel.BriefingResultsModel.SubdivisionFilter, 
                    PlacementFilter = orlModel.BriefingResultsModel.PlacementFilter,
                    AppointmentFilter = orlModel.BriefingResultsModel.AppointmentFilter, 
                    NumberFilter = orlModel.BriefingResultsModel.NumberFilter,
                    BriefingStartFilter = orlModel.BriefingResultsModel.BriefingStartFilter,
                    BriefingEndFilter = orlModel.BriefingResultsModel.BriefingEndFilter, 
                    BriefingNameFilter = orlModel.BriefingResultsModel.BriefingNameFilter,
                    RangeBegin = orlModel.BriefingResultsModel.RangeBegin, 
                    RangeEnd = orlModel.BriefingResultsModel.RangeEnd, 
                    AllEntities = orlModel.BriefingResultsModel.AllEntities, 
                    SortOption = new SortOptions
                                     {
                                         SortAsc = orlModel.BriefingResultsModel.SortAsc,
                                         SortByColumn = orlModel.BriefingResultsModel.SortColumn 
                                     }
                };
            }
            else
            {
                // Only the listed rows are wanted here: the id array fixes the result set, and
                // RangeBegin and RangeEnd are nulled so no paging window trims it.
                briefingIntroResultParams = new BriefingIntroResultFilter
                {
                    BriefingIntroResultIds = orlModel.BriefingResultsModel.BriefingResults.ToArray(),
                    RangeBegin = null,
                    RangeEnd = null
                };
            }

            // The model is built fresh, so none of the incoming Values carry over. ToList runs the
            // query inside Transform. Each row becomes an anonymous object whose Timestamp and
            // IntroDate are text in dd.MM.yyyy form (two-digit day and month, four-digit year), or
            // an empty string when the date is null.
            var result = new OrlModel
            {
                Values =
                    {
                        { "Company", orlModel.BriefingResultsModel.Company },
                        {
                            "CompanySubdivision",
                            orlModel.BriefingResultsModel.CompanySubdivisionForBriefing
                        },
                        {
                            "InstructorName",
                            orlModel.BriefingResultsModel.InstructorName
                        },
                        {
                            "BriefingResults",
                            briefingIntroResultRepository.GetAll(briefingIntroResultParams)
                                .Select(
                                    e =>
                                    new
                                        {
                                            e.Id,
                                            e.Finished,
                                            Timestamp = e.Timestamp.HasValue ? e.Timestamp.Value.ToString("dd.MM.yyyy") : string.Empty,
                                            Employee = e.Employee,
                                            Login = e.Login,
                                            Briefing = e.Briefing,
                                            Evidence = e.Evidence,
                                            AlternativeCourceName = e.AlternativeCourceName,
                                            IntroDate = e.IntroDate.HasValue ? e.IntroDate.Value.ToString("dd.MM.yyyy") : string.Empty,
                                        }).ToList()
                        }
                    }
            };

            return result;
        }
    }
}
