/*
 * Carries an archived employee's identity, company and document fields, plus the appointments that
 * employee held.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.NHibernate.Attempts.Dto
{
    public class ArchiveEmployeeDto
    {
        /// <summary>
        /// Appointments starts as an empty list, so callers can add to it without a null check. The
        /// public setter can still replace it, including with null.
        /// </summary>
        public ArchiveEmployeeDto()
        {
            Appointments = new List<ArchiveAppoitmentDto>();
        }
        
        public string Name { get; set; }
        public string Surname { get; set; }
        public string ThirdName { get; set; }
        public string CompanyName { get; set; }
        public string CompanyInn { get; set; }
        public string Snils { get; set; }
        public string Citizenship { get; set; }
        public string IdentificationNumber { get; set; }
        public List<ArchiveAppoitmentDto> Appointments { get; set; }
    }
}
