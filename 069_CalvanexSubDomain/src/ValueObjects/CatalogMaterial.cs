/*
 * One material entry of the catalog JSON; of its properties, DefaultCcatGenerator uses only Code
 * for matching and Area for the inserted entry.
 */
namespace Calvanex.Sub.Domain.ValueObjects;

public class CatalogMaterial
{
    public string Name { get; set; }
    public string Code { get; set; }
    public string Area { get; set; }
    public string PregenerationDate { get; set; }
    public long? PregenerationSize { get; set; }
    public string CodeWithExtention { get; set; }
    public CatalogMaterialSource Source { get; set; }
    public CatalogMaterialStatus Status { get; set; }
}
