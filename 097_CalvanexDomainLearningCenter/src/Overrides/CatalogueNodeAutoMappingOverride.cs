/*
 * Maps the catalogue node tree: the child collection and the parent reference both use the
 * ParentId column, so one foreign key links each node to its parent.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class CatalogueNodeAutoMappingOverride : IAutoMappingOverride<CatalogueNode>
    {
        public void Override(AutoMapping<CatalogueNode> mapping)
        {
            mapping.HasMany(n => n.ChildNodes).KeyColumn("ParentId");

            mapping.References(n => n.Parent, "ParentId");

            mapping.HasMany(n => n.Materials);
           
            // Backticks make NHibernate quote the column name, since ORDER is a reserved SQL word.
            mapping.Map(n => n.Order, "`Order`");
        }
    }
}
