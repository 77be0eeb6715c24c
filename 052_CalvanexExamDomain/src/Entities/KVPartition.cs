namespace Calvanex.Exam.Domain.Entities;

/// <summary>
/// A key-value row of a node's setting table: key (Id), value and the type it holds.
/// </summary>
public class KVPartition : Entity<string>
{
    public string Value { get; set; }
    public string Type { get; set; }
}
