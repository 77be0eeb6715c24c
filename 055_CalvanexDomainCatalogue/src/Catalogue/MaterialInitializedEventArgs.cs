/*
 * Event data that pairs a just-initialized material with a string metadata dictionary, and both
 * must be non-null at construction. Material cannot be changed afterwards, while Metadata can
 * still be replaced.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public class MaterialInitializedEventArgs<TMaterial> : EventArgs
        where TMaterial : Entities.MaterialBase
    {
        public MaterialInitializedEventArgs(TMaterial material, IDictionary<string, string> metadata)
        {
            if (material == null)
                throw new ArgumentNullException("course");
            if (metadata == null)
                throw new ArgumentNullException("metadata");

            Metadata = metadata;
            Material = material;
        }

        public TMaterial Material
        {
            get;
            private set;
        }

        public IDictionary<string, string> Metadata { get; set; }
    }
}
