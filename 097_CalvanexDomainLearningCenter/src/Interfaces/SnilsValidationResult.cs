namespace Calvanex.Domain.LearningCenter.Interfaces
{
    /// <summary>
    /// The outcome of checking an employee's SNILS (only Success lets a sync go on).
    /// </summary>
    public enum SnilsValidationResult
    {
        Success,

        BadFormat,

        SameSnils
    }
}
