/*
 * Joins a TestTemplate to one Course with a Double percent share, as set by
 * TestTemplate.AddMaterial.
 */
using System;

namespace Calvanex.Domain.LearningCenter.Entities
{
    using JALNOTIX.Core.Data;

    public class TestTemplatePercent : Entity<Int32>
    {
        public virtual Course Material { get; set; }
        public virtual TestTemplate TestTemplate { get; set; }
        public virtual Double Percent { get; set; }


    }
}
