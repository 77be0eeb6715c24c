/*
 * Contract for tree nodes: an integer id plus a parent id, which is nullable for nodes that may
 * have no parent.
 */
using System;

namespace JALNOTIX.Core.Data.Entities
{
    public interface ITreeElementEntity
    {
        Int32 GetId();
        Nullable<Int32> GetParentId();
    }
}
