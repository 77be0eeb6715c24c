using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives
{
    /// <summary>
    /// A node of the document tree shown for normative questions (OrmLiteNormativeContentsProvider):
    /// the same id/caption/branch shape as the normative contents, plus the question ids an item
    /// holds. Branches of several questions merge where they share nodes.
    /// </summary>
    [DataContract]
    public class NormativeDocumentTreeItem
    {
        private readonly NormativeDocumentItem _item;

        public NormativeDocumentTreeItem()
        {
            Branch = new List<NormativeDocumentTreeItem>();
            Questions = new List<Guid>();
        }

        public NormativeDocumentTreeItem(NormativeDocumentItem item, List<Guid> questions, bool toggled)
            : this()
        {
            _item = item;
            Id = item.Id;
            Caption = string.Join(". ", new[] { (item.Number ?? "").TrimEnd(' ', '.'), (item.Name ?? "").TrimStart(' ', '.') }.Where(s => s.Length > 0));
            Questions = questions;
            Toggled = toggled;
        }

        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "caption")]
        public string Caption { get; set; }

        [DataMember(Name = "toggled")]
        public bool Toggled { get; set; }

        [DataMember(Name = "questions")]
        public List<Guid> Questions { get; set; }

        [DataMember(Name = "branch")]
        public List<NormativeDocumentTreeItem> Branch { get; set; }

        /// <summary>
        /// Hangs this item under each of its document ancestors in turn and returns the topmost.
        /// </summary>
        public NormativeDocumentTreeItem GetBranch(bool toggled)
        {
            var top = this;
            for (var parent = _item.Parent; parent != null && parent.Id != top.Id; parent = parent.Parent)
            {
                var node = new NormativeDocumentTreeItem(parent, new List<Guid>(), toggled);
                node.Branch.Add(top);
                top = node;
            }
            return top;
        }

        /// <summary>
        /// Hangs a document branch under a node for the normative itself ("Code. Name").
        /// </summary>
        public static NormativeDocumentTreeItem GetParentFromNormative(NormativeDocumentTreeItem entry, Normative normative)
        {
            var root = new NormativeDocumentTreeItem
            {
                Id = normative.MaterialId,
                Caption = string.Join(". ", normative.Code, normative.Name)
            };
            root.Branch.Add(entry);
            return root;
        }

        /// <summary>
        /// Adds a branch; a node already present (same id) takes its questions and children.
        /// </summary>
        public void AddNode(NormativeDocumentTreeItem node)
        {
            var same = Branch.FirstOrDefault(b => b.Id == node.Id);
            if (same == null)
            {
                Branch.Add(node);
                return;
            }
            same.Questions.AddRange(node.Questions.Except(same.Questions));
            foreach (var child in node.Branch)
            {
                same.AddNode(child);
            }
        }
    }
}
