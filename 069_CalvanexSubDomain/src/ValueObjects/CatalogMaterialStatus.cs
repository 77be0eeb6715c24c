namespace Calvanex.Sub.Domain.ValueObjects;

/// <summary>
/// Status of a catalog material, read from the catalog JSON as its number. No code reads a
/// particular member, so none is named here.
/// </summary>
public enum CatalogMaterialStatus
{
}
