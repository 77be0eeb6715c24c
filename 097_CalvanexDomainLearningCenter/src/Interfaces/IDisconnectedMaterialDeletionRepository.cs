using System;

namespace Calvanex.Domain.LearningCenter.Interfaces
{
    /// <summary>
    /// Deletes materials with what depends on them: the material of a catalogue branch, a
    /// material by its id, a material row by its own id. Each gives the error text (empty when
    /// deleted).
    /// </summary>
    public interface IDisconnectedMaterialDeletionRepository
    {
        Tuple<Guid, string> Delete(int branchId, bool onlyFromActiveMaterials);

        string Delete(Guid materialId);

        Tuple<Guid, string, bool> DeleteConcreteMaterial(int id);
    }
}
