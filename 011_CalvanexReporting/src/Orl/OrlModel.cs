/*
 * Carries the data a report template runs against: a free-form value dictionary, one typed model
 * slot per report kind, and optional per-user id filters. Each typed constructor chains to the
 * parameterless one, which always creates an empty dictionary, and then sets just its own model,
 * leaving the other slots null.
 */
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Exam;
using Calvanex.Domain.LearningCenter;
using Calvanex.I18N;
using System;
using System.Collections.Generic;

namespace Calvanex.Reporting.Orl
{
    public class OrlModel
    {
        private IDictionary<string, object> _values;

        public OrlModel()
            : this((IDictionary<string, object>)null) { }

        public OrlModel(IDictionary<string, object> values) 
        {
            // Values is never null; a supplied dictionary is stored as is, not copied, so later
            // changes by the caller show through.
            _values = values ?? new Dictionary<string, object>();   
        }

        public OrlModel(AttemptsProtocolModel model)
            : this()
        {
            ProtocolModel = model;
        }

        public OrlModel(ScheduleModel model)
            : this()
        {
            ScheduleModel = model;
        }

        public OrlModel(ProfilesProtocolModel model)
            : this()
        {
            ProfilesProtocolModel = model;
        }

        public OrlModel(PrepareResultsProtocolModel model)
            : this()
        {
            PrepareResultsProtocolModel = model;
        }

        public OrlModel(PreparationMonitoringProtocolModel model)
            : this()
        {
            PreparationMonitoringProtocolModel = model;
        }
        
        public OrlModel(BriefingResultsModel model)
            : this()
        {
            BriefingResultsModel = model;
        }

        public OrlModel(StudyFlowReportModel model)
            : this()
        {
            StudyFlowReportModel = model;
        }

        public OrlModel(StudyFlowRequestModel model)
            : this()
        {
            StudyFlowRequestModel = model;
        }

        /// <summary>
        /// A typed constructor sets only one of these slots; any of them can be reassigned
        /// afterwards.
        /// </summary>
        public AttemptsProtocolModel ProtocolModel { get; set; }

        public ProfilesProtocolModel ProfilesProtocolModel { get; set; }

        public PrepareResultsProtocolModel PrepareResultsProtocolModel { get; set; }

        public PreparationMonitoringProtocolModel PreparationMonitoringProtocolModel { get; set; }

        public ScheduleModel ScheduleModel { get; set; }

        public BriefingResultsModel BriefingResultsModel { get; set; }

        public StudyFlowReportModel StudyFlowReportModel { get; set; }

        public StudyFlowRequestModel StudyFlowRequestModel { get; set; }

        public IDictionary<string, object> Values 
        {
            get 
            {
                return _values;
            }
            set { } 
        }

        /// <summary>
        /// No constructor sets these id lists, so they stay null until assigned.
        /// </summary>
        public IList<int> GroupIdsForUser { get; set; }

        public IList<Guid> StudyFlowIdsForUser { get; set; }

        public IList<int> ProfileIdsForUser { get; set; }


    }
}
