/*
 * Copies one normative test, with its excerpt, topics and question references, into the normative
 * data of one or more nodes. Each Import overload gets an isolated accessor per node from the
 * factory, using either the configured NodeData or each given node. It then calls
 * ImportForSingleNode, which creates the excerpt, its topics and their question lists, then the
 * test branch, and finally logs the import. Names already taken in a node are made unique with a
 * numbered suffix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.Normatives;
using Calvanex.Domain.Common.Nodes;
using JALNOTIX.Core;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives
{
    public class OrmLiteNormativeExcerptImporter : INormativeExcerptImporter
    {
        /// <summary>
        /// The {0} placeholder receives the copy number.
        /// </summary>
        public const string DefaultFormatPostfix = "~{0}";

        public OrmLiteNormativeExcerptImporter(NodeData nodeData,
                                               INormativesNodeIsolatedAccessorFactory accessorFactory,
                                               IUpdateEventLogger eventLogger)
        {
            if (accessorFactory == null)
            {
                throw new ArgumentNullException("accessorFactory");
            }

            if (eventLogger == null)
            {
                throw new ArgumentNullException("eventLogger");
            }

            // A null node data falls back to Platform.DefaultNode; the other arguments are
            // mandatory.
            _nodeData = nodeData ?? Platform.DefaultNode;
            _accessorFactory = accessorFactory;
            _eventLogger = eventLogger;
        }

        /// <summary>
        /// Tries the original name first, then appends a space and the formatted copy number,
        /// counting from 1. For example, if "Safety" and "Safety ~1" are both taken, the result is
        /// "Safety ~2".
        /// </summary>
        private string GetFirstAvailableName(string originalName, string copyPostfixFormat, Func<string, bool> isAvailable)
        {
            var copyNumber = 0;
            var result = originalName;
            while (!isAvailable(result))
            {
                result = String.Join(" ", originalName, String.Format(copyPostfixFormat, ++copyNumber));
            }
            return result;
        }

        protected virtual NormativeExcerpt CreateExcerpt(NormativesNodeIsolatedAccessor accessor, ITestFromNormatives test, string copyPostfixFormat)
        {
            // Excerpt names are checked for uniqueness only against the excerpt repository. Test
            // names are checked separately against the branch repository.
            var excerptName = GetFirstAvailableName(test.Excerpt.Name, copyPostfixFormat, n => !accessor.ExcerptRepository.Exists(n));
            return accessor.ExcerptRepository.Create(excerptName);
        }

        protected virtual GeneratedFromNormativesUserMaterialBranch CreateTest(NormativesNodeIsolatedAccessor accessor, ITestFromNormatives test, NormativeExcerpt excerpt, IDictionary<int, double> topicsDistribution, string copyPostfixFormat)
        {
            var testName = GetFirstAvailableName(test.Name, copyPostfixFormat, n => !accessor.BranchRepository.Exists(n));
            // The profession is looked up or created by name in the target node; a test without a
            // profession stays without one.
            var profession = test.Profession == null ? null : accessor.ProfessionRepository.GetOrCreate(test.Profession.Name); 
            return accessor.BranchRepository.Include(test.Code, testName, profession, excerpt, test, topicsDistribution);
        }

        private GeneratedFromNormativesUserMaterialBranch ImportForSingleNode(NormativesNodeIsolatedAccessor accessor, ITestFromNormatives test, string copyPostfixFormat)
        {
            if (test == null)
            {
                throw new ArgumentNullException("test");
            }

            // A null format falls back to DefaultFormatPostfix ("~{0}").
            copyPostfixFormat = copyPostfixFormat ?? DefaultFormatPostfix;

            var excerpt = CreateExcerpt(accessor, test, copyPostfixFormat);
            var topicsDistribution = new Dictionary<int, double>();
            foreach (var topic in test.Excerpt.Topics)
            {
                var importedTopic = accessor.TopicRepository.CreateTopic(excerpt.Id, topic.Name);
                double currentTopicDistribution;
                // Only topics that appear in the test's distribution get an entry, and that entry
                // is keyed by the newly created topic id rather than the source topic. For
                // example, a source topic with weight 0.3 that becomes topic 17 yields the entry
                // 17 → 0.3.
                if (test.TopicsDistribution.TryGetValue(topic, out currentTopicDistribution))
                {
                    topicsDistribution.Add(importedTopic.Id, currentTopicDistribution);
                }
                // Questions are grouped by normative so that AddQuestions is called once per
                // normative per topic, carrying all of that normative's question ids.
                foreach (var normativeQuestions in topic.Questions.GroupBy(q => q.Normative))
                {
                    var questionData = new ModifyNormativeQuestionsData(normativeQuestions.Key);
                    foreach (var ntq in normativeQuestions)
                    {
                        questionData.QuestionIds.Add(ntq.QuestionId);
                    }
                    accessor.TopicRepository.AddQuestions(importedTopic.Id, questionData);
                }
            }
            // The test is created after the topics because its distribution map refers to the ids
            // of those new topics.
            var result = CreateTest(accessor, test, excerpt, topicsDistribution, copyPostfixFormat);

            _eventLogger.LogNormativesTestImported(result);
            return result;
        }

        public GeneratedFromNormativesUserMaterialBranch Import(ITestFromNormatives test, string copyPostfixFormat)
        {
            // The configured node's LocalNodeDistributionLabel is used here, while the multi-node
            // overload uses each node's DistributionLabel.
            var accessor = _accessorFactory.Create(_nodeData.Id, _nodeData.Name, _nodeData.LocalNodeDistributionLabel);
            return ImportForSingleNode(accessor, test, copyPostfixFormat);
        }

        public IEnumerable<GeneratedFromNormativesUserMaterialBranch> Import(ITestFromNormatives test,
                                                                             string copyPostfixFormat,
                                                                             IEnumerable<Node> nodes)
        {
            // A null test is only detected inside ImportForSingleNode. With an empty node list, a
            // null test is therefore never checked and an empty result is returned.
            if (nodes == null)
            {
                throw new ArgumentNullException("nodes");
            }

            var result = new LinkedList<GeneratedFromNormativesUserMaterialBranch>();
            foreach (var node in nodes)
            {
                // Each node gets its own accessor and a full import. An exception from any node
                // propagates out and ends the loop.
                var accessor = _accessorFactory.Create(node.Id, node.Name, node.DistributionLabel);
                var importResult = ImportForSingleNode(accessor, test, copyPostfixFormat);
                result.AddLast(importResult);
            }
            return result;
        }
        
        private NodeData _nodeData;
        private INormativesNodeIsolatedAccessorFactory _accessorFactory;
        private IUpdateEventLogger _eventLogger;
    }
}
