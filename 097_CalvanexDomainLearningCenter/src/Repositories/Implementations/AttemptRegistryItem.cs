using System;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// A finished exam attempt as the occupational safety registry package lists it: the person,
    /// their company and positions, the exam areas and the outcome.
    /// </summary>
    public class AttemptRegistryItem
    {
        public Guid Id { get; set; }

        public string Surname { get; set; }

        public string Name { get; set; }

        public string ThirdName { get; set; }

        public string Snils { get; set; }

        public string Citizenship { get; set; }

        public string CitizenshipName { get; set; }

        public string IdentificationNumber { get; set; }

        public string Positions { get; set; }

        public string CompanyINN { get; set; }

        public string CompanyName { get; set; }

        public string ExamAreas { get; set; }

        public DateTime FinishTime { get; set; }

        public bool IsPassed { get; set; }

        /// <summary>
        /// Surname, name and third name joined by spaces.
        /// </summary>
        public string FetchFullname()
        {
            return string.Join(" ", new[] { Surname, Name, ThirdName }).Trim();
        }
    }
}
