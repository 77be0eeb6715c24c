using System;

namespace Calvanex.Results.ViewModels
{
    /// <summary>
    /// The exam journal's protocol (Results/ExamResultsProtocolDialog): its number and date.
    /// </summary>
    public class ExamJournalViewModel
    {
        public string ProtocolNumber { get; set; }

        public DateTime ProtocolDate { get; set; }
    }
}
