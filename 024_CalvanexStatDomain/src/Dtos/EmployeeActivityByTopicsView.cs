/*
 * View shape for per-topic time, giving an employee, material and topic name, topic number, time
 * spent and a preparation start date.
 */
namespace Calvanex.Stat.Domain.Dtos;

public class EmployeeActivityByTopicsView {

    public Guid EmployeeId { get; set; }

    public string MaterialName { get; set; } = null!;

    public string TopicName { get; set; } = null!;

    public int TopicNumber { get; set; }

    public TimeSpan SpentTime { get; set; }

    public DateTime StartPreparationDate { get; set; }
}
