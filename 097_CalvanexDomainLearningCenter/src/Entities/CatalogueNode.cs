/*
 * Models a catalogue tree in which a node holds child nodes or materials. The add methods refuse
 * to mix the two, throwing InvalidOperationException when asked. Add and remove methods keep both
 * sides of each link in step by setting the back-reference, Parent or Category, together with the
 * list.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Entities
{
    using JALNOTIX.Core.Data;
    using Calvanex.Courses;

    public class CatalogueNode : Entity<Int32>
    {
        public CatalogueNode()
        {
            ChildNodes = new List<CatalogueNode>();
            Materials = new List<Material>();
        }

        public virtual Guid UniqueId { get; set; }
        public virtual string Name { get; set; }
        public virtual int Order { get; set; }
        public virtual IList<CatalogueNode> ChildNodes { get; protected set; }
        public virtual IList<Material> Materials { get; protected set; }
        public virtual CatalogueNode Parent { get; set; }
        public virtual CourseType CourseType { get; set; }

        public virtual void AddMaterial(Material material)
        {
            // A material may only be attached to a node that has no children.
            if (ChildNodes.Any()) throw new InvalidOperationException();
            material.Category = this;
            Materials.Add(material);
        }

        public virtual void RemoveMaterial(Material material)
        {
            Materials.Remove(material);
            // Category is cleared whether or not the material was in the list.
            material.Category = null;
        }

        public virtual void AppendChild(CatalogueNode node)
        {
            // A child may only be appended to a node that holds no materials.
            if (Materials.Any()) throw new InvalidOperationException();
            node.Parent = this;
            ChildNodes.Add(node);
        }

        public virtual void RemoveChild(CatalogueNode child)
        {
            // Parent is cleared whether or not the child was in the list.
            child.Parent = null;
            ChildNodes.Remove(child);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
