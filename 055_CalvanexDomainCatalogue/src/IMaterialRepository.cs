/*
 * Repository with int ids for any MaterialBase type that also lists available materials with their
 * state and switches one material on or off by id.
 */
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue
{
    public interface IMaterialRepository<TMaterial> : IRepository<TMaterial, int> where TMaterial : MaterialBase
    {
        IEnumerable<MaterialState<TMaterial>> GetAvailableWithState();
        SwitchMaterialResult Switch(int id, bool isTurnedOn);
    }
}
