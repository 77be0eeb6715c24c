/*
 * Filter shape for one employee, listing materials that each carry their own From and To bounds as
 * strings.
 */
namespace Calvanex.Stat.Domain.Dtos;

public class EmployeeActivityByCoursesWithIntervalFilter {

    public Guid Employeeid {  get; set; }

    public ICollection<MaterialWithInterval>? MaterialsWithInterval { get; set; }
}

public class MaterialWithInterval { 
    
    public Guid MaterialId { get; set; }

    public string From { get; set; }

    public string To { get; set; }
}
