namespace Calvanex.Domain.LearningCenter.Dto
{
    /// <summary>
    /// A profile read with only its id and alternative name (what assignments match by).
    /// </summary>
    public class ProfileWithOnlyAlternativeName
    {
        public int Id { get; set; }

        public string AlternativeName { get; set; }
    }
}
