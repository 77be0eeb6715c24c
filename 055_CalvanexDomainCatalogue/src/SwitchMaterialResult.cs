using System;

namespace Calvanex.Domain.Catalogue
{
    /// <summary>
    /// The outcome of turning a material on or off on a node: the state it was set to, the
    /// catalogue it was switched in and the material's unique id.
    /// </summary>
    public class SwitchMaterialResult
    {
        public bool IsTurnedOn { get; set; }

        public MaterialType MaterialType { get; set; }

        public Guid MaterialUniqueId { get; set; }

        public Guid NodeId { get; set; }
    }
}
