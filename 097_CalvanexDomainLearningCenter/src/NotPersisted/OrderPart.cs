namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    /// <summary>
    /// One ORDER BY part of a partition read: the field and its direction.
    /// </summary>
    public class OrderPart
    {
        public string FieldName { get; set; }

        public bool Asc { get; set; }
    }
}
