/*
 * Tree node shapes for a scrollable selection tree. ScrollItem is the serialized client form, with
 * children nested and parents referenced by string id. TreeElementData is a flat form with int ids
 * and an optional parent id, plus the same value, visibility and month fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calvanex.Courses.Package;

namespace Calvanex.Briefing.Domain.NotPersisted
{
    /// <summary>
    /// Only members marked DataMember are serialized, under the lower-case names given.
    /// </summary>
    [DataContract]
    public class ScrollItem 
    {
        [DataMember(Name = "id")]
        public string Id{ get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }
        [DataMember(Name = "children")]
        public ICollection<ScrollItem> Children { get; set; }
        [DataMember(Name = "parent")]
        public string Parent { get; set; }
        [DataMember(Name = "level")]
        public int Level { get; set; }
        [DataMember(Name = "selected")]
        public bool Selected { get; set; }
        [DataMember(Name = "expanded")]
        public bool Expanded { get; set; }
        [DataMember(Name = "height")]
        public int Height { get; set; }
        [DataMember(Name = "enabled")]
        public bool Enabled { get; set; }
        /// <summary>
        /// Has no DataMember attribute, so it is left out of serialization.
        /// </summary>
        public int SortingOrder { get; set; }
        [DataMember(Name = "value")]
        public int Value { get; set; }
        [DataMember(Name = "valueHidden")]
        public bool ValueHidden { get; set; }
        [DataMember(Name = "showMonths")]
        public bool ShowMonths { get; set; }
        /// <summary>
        /// Month flags for the node, read alongside ShowMonths.
        /// </summary>
        [DataMember(Name = "months")]
        public ICollection<bool> Months { get; set; }
    }

    /// <summary>
    /// Flat counterpart of ScrollItem. ParentId is a nullable int, and Months is a plain array.
    /// </summary>
    public class TreeElementData
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int? ParentId { get; set; }
        public int SortingOrder { get; set; }
        public int Value { get; set; }
        public bool ValueHidden { get; set; }
        public bool ShowMonths { get; set; }
        public bool[] Months { get; set; }
    }
}
