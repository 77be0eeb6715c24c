/*
 * Catalog JSON tree node; Nodes and Materials may be null, and the tree walk checks both.
 */
using System.Collections.Generic;

namespace Calvanex.Sub.Domain.ValueObjects;

public class CatalogNode
{
    public string           Name      { get; set; }
    public List<CatalogNode>        Nodes     { get; set; }
    public virtual List<CatalogMaterial> Materials { get; set; }
}
