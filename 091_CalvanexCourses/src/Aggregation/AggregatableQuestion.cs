/*
 * Serves as the base for any question that can be copied into a new package. It gives each
 * instance a stable new id, loads the source stub through a subclass, rewrites the id, topic and
 * image links, and writes the result.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Calvanex.Courses.Package;
using Calvanex.Courses.Stubs;

namespace Calvanex.Courses.Aggregation
{
    public abstract class AggregatableQuestion
    {
        private Lazy<Guid> _newId;

        protected abstract QuestionStub GetQuestionStub();

        protected AggregatableQuestion(AggregatableTopic topic)
        {
            // The id is created on first access and then kept, so the ticket stubs and the written
            // question file for the same instance agree.
            _newId = new Lazy<Guid>(() => Guid.NewGuid());
            Topic = topic;
        }

        protected virtual Regex GetOldPrefixRegex(Guid oldId)
        {
            return new Regex(string.Format("(QuestionImages|NormativeImages)/{0}/{1}", oldId, Topic.Facade.NewVersion));
        }

        public virtual Guid NewId { get { return _newId.Value; } }

        public AggregatableTopic Topic { get; private set; }

        public QuestionStub GetRemappedQuestion()
        {
            // Subclasses return a fresh stub. The old id is read before it is overwritten because
            // the link pattern needs it.
            var newQuestion = GetQuestionStub();
            var oldId = newQuestion.Id;
            
            newQuestion.Id = NewId;
            newQuestion.Topic = Topic.NewTopic.Id;
            // Links are rewritten only when the stub lists images. Example: with old id A, old
            // links at version 2, new id B and NewVersion 5, "NormativeImages/A/2/p.png" becomes
            // "QuestionImages/B/5/p.png".
            if (newQuestion.Images.Count > 0)
            {
                var oldPrefixRe = GetOldPrefixRegex(oldId);
                var newPrefix = string.Format("QuestionImages/{0}/{1}", newQuestion.Id, Topic.Facade.NewVersion);

                newQuestion.Text = oldPrefixRe.Replace(newQuestion.Text, newPrefix);
                newQuestion.Help = oldPrefixRe.Replace(newQuestion.Help, newPrefix);
                // Answers are replaced by new objects that keep their id and correctness, so the
                // source answer array is not altered.
                newQuestion.Answers = newQuestion.Answers
                    .Select(a => new CourseQuestionAnswer(a.Id, oldPrefixRe.Replace(a.Text, newPrefix), a.IsCorrect))
                    .ToArray();
            }
            return newQuestion;
        }

        public QuestionStub WriteRemappedQuestion(ICoursePackageWriter writer)
        {
            var newQuestion = GetRemappedQuestion();
            // Stored in the course partition under /questions/ plus the new id.
            writer.WriteObject(PackagePartitionType.Course, "/questions/" + newQuestion.Id, newQuestion);
            return newQuestion;
        }
    }
}
