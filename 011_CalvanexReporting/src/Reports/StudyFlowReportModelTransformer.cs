/*
 * Loads time sheet rows for the study flows that the report asks for and the user may see. It
 * stores them under StudyFlowResults on the incoming model, which is itself returned rather than a
 * copy.
 */
using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.LearningCenter.Repositories;
using System.Linq;
using Calvanex.Core;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Reporting.Services;
using JALNOTIX.Core;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Reporting.Reports
{
    public class StudyFlowReportModelTransformer : IModelTransformer
    {
        public Orl.OrlModel Transform(Orl.OrlModel model)
        {
            var nativeDbConnection = new NativeDbConnectionBasedOnSessionManager();
            var timeSheetDtoRepository = new DisconnectedTimeSheetDtoRepository(nativeDbConnection);
            
            // Study flow ids are intersected between those allowed for the user and those selected
            // in the report model.
            var studyIds = FilterDataService.GetIntersectedIds(null, model.StudyFlowIdsForUser,
                model.StudyFlowReportModel.StudyFlowIds, false);

            var timeSheetResults = timeSheetDtoRepository.GetAll(studyIds, model.StudyFlowReportModel.TopicOfStudy);
            // An empty result is replaced with a new empty List of TimeSheetForReport before the
            // model is returned.
            if(!timeSheetResults.Any())
            {
                model.Values["StudyFlowResults"] = new List<TimeSheetForReport>();
                return model;
            }
             
            model.Values["StudyFlowResults"] = timeSheetResults;
            return model;
        }
    }
    
}
