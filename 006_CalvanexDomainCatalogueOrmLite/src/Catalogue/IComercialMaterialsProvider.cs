/*
 * Contract returning the codes of commercial materials as a string list.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public interface IComercialMaterialsProvider
    {
        List<string> GetComercialMaterialsCodes();
    }
}
