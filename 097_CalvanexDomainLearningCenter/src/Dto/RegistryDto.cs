namespace Calvanex.Domain.LearningCenter.Dto
{
    /// <summary>
    /// One row of a registry file (spreadsheet or XML): the registry number given to a person
    /// (by SNILS and name) for an exam area under a protocol number.
    /// </summary>
    public class RegistryDto
    {
        public string IdPackage { get; set; }

        public string RegistryNumber { get; set; }

        public string ProtocolNumber { get; set; }

        public string ExamAreaCode { get; set; }

        public string Snils { get; set; }

        public string Surname { get; set; }

        public string Name { get; set; }

        public string Thirdname { get; set; }
    }
}
