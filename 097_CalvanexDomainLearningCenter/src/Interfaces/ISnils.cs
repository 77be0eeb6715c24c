namespace Calvanex.Domain.LearningCenter.Interfaces
{
    /// <summary>
    /// Something that carries an insurance number (SNILS).
    /// </summary>
    public interface ISnils
    {
        string Snils { get; set; }
    }
}
