/*
 * Defines CatalogueScrollItem, a data-contract node for showing the catalogue as a tree, with
 * lower-case serialized member names. Also defines CatalogueTreeWalker, which walks a catalogue's
 * branches depth-first in list order and calls an action on each leaf material branch. Container
 * branches are only descended into and are never passed to the action.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    [System.Runtime.Serialization.DataContract]
    public class CatalogueScrollItem
    {
        [System.Runtime.Serialization.DataMember(Name = "id")]
        public string Id { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "name")]
        public string Name { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "children")]
        public ICollection<CatalogueScrollItem> Children { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "parent")]
        public string Parent { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "level")]
        public int Level { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "selected")]
        public bool Selected { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "expanded")]
        public bool Expanded { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "height")] 
        public int Height { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "enabled")] 
        public bool Enabled { get; set; }
        
        /// <summary>
        /// This property has no DataMember attribute, so the data-contract serializer leaves it out
        /// of the output.
        /// </summary>
        public int SortingOrder { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "uniqueId")]
        public Guid UniqueId { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "hasTickets")] 
        public bool HasTickets { get; set; }

        /// <summary>
        /// Defaults are an empty child list, a height of 40 and Guid.Empty as the unique id until a
        /// caller sets real values.
        /// </summary>
        public CatalogueScrollItem()
        {
            Children = new List<CatalogueScrollItem>();
            Height = 40;
            UniqueId = Guid.Empty;
        }
    }

    public static class CatalogueTreeWalker
    {
        /// <summary>
        /// Recursion depth equals the nesting depth of containers. Any branch that is not a
        /// ContainerBranch is cast to MaterialBranch, so any other BranchBase subtype would throw
        /// InvalidCastException here.
        /// </summary>
        private static void WalkTree(IEnumerable<BranchBase> branches, Action<MaterialBranch> action)
        {
            foreach (var branch in branches)
            {
                var containerBranch =  branch as ContainerBranch;
                if (containerBranch != null)
                {
                    WalkTree(containerBranch.SubNodes, action);
                }
                else
                {
                    action((MaterialBranch)branch);
                }
            }
        }

        public static void ForEachMaterialBranch(Entities.Catalogue catalogue, Action<MaterialBranch> action)
        {
            WalkTree(catalogue.Branches, action);
        }
    }
}
