/*
 * Builds table-of-contents trees for normatives. Each public method loads the normative's document
 * through the facade repository by file name. GetContents then turns the document items into
 * nested anonymous id/caption/branch nodes. GetContentsForTopic and GetDocumentTreeForQuestion
 * instead build NormativeDocumentTreeItem branches that lead to particular questions. Apart from
 * the repository, nothing is kept between calls.
 */
using System;
using Calvanex.Courses.Model;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Normatives;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives
{
    public class OrmLiteNormativeContentsProvider : INormativeContentsProvider
    {
        private global::Calvanex.Core.IMaterialRepository<INormativeFacade> _facadeRepository;

        public OrmLiteNormativeContentsProvider(global::Calvanex.Core.IMaterialRepository<INormativeFacade> facadeRepository)
        {
            if (facadeRepository == null)
            {
                throw new ArgumentNullException("facadeRepository");
            }
            _facadeRepository = facadeRepository;
        }

        private INormativeFacade OpenNormative(Normative normative)
        {
            return _facadeRepository.Load(normative.FileName);
        }

        /// <summary>
        /// Takes the question's first document item, builds its branch marked with that question
        /// id, and hangs it under a parent built from the normative. First throws if the question
        /// id is not in the document, and [0] throws if the question has no document items.
        /// </summary>
        private NormativeDocumentTreeItem GetNormativeDocumentTreeForQuestion(Normative normative, Guid questionId)
        {
            var item = OpenNormative(normative).Questions.First(x => x.Id == questionId).DocumentItems[0];
            var entry = new NormativeDocumentTreeItem(item, new List<Guid> { questionId }, false).GetBranch(false);
            return NormativeDocumentTreeItem.GetParentFromNormative(entry, normative);
        }

        /// <summary>
        /// Strips leading spaces and dots from the name and trailing ones from the number, then
        /// joins them with ". ". For example, Number "3.1." and Name " Scope" give "3.1. Scope".
        /// Without a number, only the name is returned.
        /// </summary>
        protected virtual string GetNodeCaption(NormativeDocumentItem n)
        {
            var name = (n.Name ?? "").TrimStart(new[] { ' ', '.' });
            var number = (n.Number ?? "").TrimEnd(new[] { ' ', '.' });
            if (string.IsNullOrEmpty(number))
            {
                return name;
            }
            return string.Join(". ", new[] { number, name });
        }

        /// <summary>
        /// Deferred iterator that visits nodes by Order. A childless node becomes an entry marked
        /// toggled, with leaf true only when it has questions. Any other node recurses into its
        /// children as its branch. Nodes are read only when the result is enumerated.
        /// </summary>
        protected virtual IEnumerable<object> BindItems(IEnumerable<NormativeDocumentItem> nodes)
        {
            foreach (var n in nodes.OrderBy(n => n.Order))
            {
                if (n.Items.Count == 0)
                {
                    yield return new { id = n.Id, caption = GetNodeCaption(n), toggled = true, leaf = n.Questions.Count > 0 };
                }
                else
                {
                    yield return new { id = n.Id, caption = GetNodeCaption(n), branch = BindItems(n.Items) };
                }
            }
        }

        public object GetContents(Normative normative)
        {
            if (normative == null)
            {
                throw new ArgumentNullException("normative");
            }
            var facade = OpenNormative(normative);
            // Loading failure is reported as InvalidOperationException here, before any tree is
            // built.
            if (facade == null)
            {
                throw new InvalidOperationException("Failed to load normative");
            }
            return new
            {
                data = new[]
                {
                    new
                    {
                        // string.Join treats a null Code or Name as empty, so the caption can
                        // begin or end with ". ".
                        id = normative.MaterialId,
                        caption = string.Join(". ", normative.Code, normative.Name),
                        branch = BindItems(facade.Items)
                    }
                }
            };
        }

        public object GetContentsForTopic(NormativeExcerptTopic topic)
        {
            if (topic == null)
            {
                throw new ArgumentNullException("topic");
            }
            // Each question of the topic adds its branch to this one root, even when the questions
            // come from different normatives.
            var root = new NormativeDocumentTreeItem();
            foreach (var q in topic.Questions)
            {
                var entry = GetNormativeDocumentTreeForQuestion(q.Normative, q.QuestionId);
                root.AddNode(entry);
            }
            return root;
        }

        public object GetDocumentTreeForQuestion(Normative normative, Guid questionId)
        {
            return GetNormativeDocumentTreeForQuestion(normative, questionId);
        }
    }
}
