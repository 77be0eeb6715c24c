using System;
using System.Collections.Generic;

namespace Calvanex.Service.Contract.KnowledgeControl.Journal
{
    /// <summary>
    /// POST api/knowledge-control/journal/filter: passed knowledge controls (093 JournalServiceClient,
    /// 057 CalvanexIntegrationService).
    /// </summary>
    public interface IJournalService
    {
        JournalDataResponse Post(JournalData request);
    }

    /// <summary>
    /// POST api/knowledge-control/journal/delete: profile results taken out of the journal.
    /// </summary>
    public interface IJournalDeleteService
    {
        DeleteFromJournalResponse Post(DeleteFromJournal request);
    }

    public class Filter
    {
        public int[] ProfileResultIds { get; set; }

        public Guid[] Employees { get; set; }

        public string[] Positions { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }
    }

    public class JournalData
    {
        public Filter Filter { get; set; }

        public Page Page { get; set; }
    }

    public class JournalRecord
    {
        public int ProfileResultId { get; set; }

        public Employee Employee { get; set; }

        public string KnowledgeControlTitle { get; set; }

        public DateTime DatePassed { get; set; }
    }

    public class JournalDataResponse
    {
        public JournalRecord[] Records { get; set; }
    }

    public enum DeletionResult
    {
        Deleted,
        NotFound,
        Failed
    }

    public class DeleteFromJournal
    {
        public int[] ProfileResultIds { get; set; }
    }

    public class DeleteFromJournalResponse
    {
        /// <summary>DeletionResults[i] is the result for ProfileResultIds[i].</summary>
        public DeletionResult[] DeletionResults { get; set; }
    }
}
