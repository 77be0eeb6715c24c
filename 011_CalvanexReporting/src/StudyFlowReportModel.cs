/*
 * Carries a set of study flow GUIDs together with a topic-of-study string.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Reporting
{
    public class StudyFlowReportModel
    {
        public ICollection<Guid> StudyFlowIds { get; set; }
        public string TopicOfStudy { get; set; }
    }
}
