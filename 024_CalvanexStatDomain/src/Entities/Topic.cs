/*
 * Topic row, looked up and created by name and number alone.
 */
namespace Calvanex.Stat.Domain.Entities;

public class Topic
    : Entity<long> {

    public string Name { get; set; } = null!;

    public int Number { get; set; }
}
