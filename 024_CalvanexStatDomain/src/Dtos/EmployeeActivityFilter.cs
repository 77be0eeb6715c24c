/*
 * Activity filter over optional employee and material Guid lists, with From and To bounds kept as
 * strings.
 */
namespace Calvanex.Stat.Domain.Dtos;

public class EmployeeActivityFilter {

    public List<Guid>? EmployeeIds { get; set; }

    public ICollection<Guid>? MaterialIds { get; set; }

    public string From { get; set; }

    public string To { get; set; }
}
