using System;

namespace Calvanex.Integration.Data
{
    public class CalvanexExamJournalEntry
    {
        /// <summary>
        /// Id сессии из Системы компетенций!
        /// </summary>
        public int ProfileResultId { get; set; }
        
        /// <summary>
        /// Id сотрудника из Системы компетенций!
        /// </summary>
        public Guid EmployeeId { get; set; }
        
        public string Title { get; set; }
        
        /// <summary>
        /// Дата, когда этот протокол был сдан
        /// </summary>
        public DateTime DatePassed { get; set; }
    }
}
