/*
 * View shape carrying a material's name and Guid id.
 */
namespace Calvanex.Stat.Domain.Dtos;

public class LastVersionMaterialView {
    public string name { get; set; }
    public Guid id { get; set; }
}
