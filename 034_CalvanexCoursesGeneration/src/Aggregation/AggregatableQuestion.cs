/*
 * Common base for questions copied into a new package. A subclass supplies the source QuestionDto
 * through GetQuestionStub. GetRemappedQuestion gives that DTO this wrapper's NewId and its topic's
 * new id, and moves image links under that id and the facade's NewVersion. WriteRemappedQuestion
 * stores the result, and tickets refer to the same NewId.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Calvanex.Courses.Model.Dto;
using Calvanex.Courses.Package;

namespace Calvanex.Courses.Generation.Aggregation
{
    public abstract class AggregatableQuestion
    {
        /// <summary>
        /// Generated on first use and then cached, so every remap, write and ticket stub made from
        /// one wrapper uses the same id.
        /// </summary>
        private readonly Lazy<Guid> _newId;

        protected AggregatableQuestion(AggregatableTopic topic)
        {
            this._newId = new Lazy<Guid>(() => Guid.NewGuid());
            this.Topic = topic;
        }

        public virtual Guid NewId
        {
            get { return this._newId.Value; }
        }

        public AggregatableTopic Topic { get; private set; }

        public QuestionDto GetRemappedQuestion()
        {
            var question = this.GetQuestionStub();

            question.Id = this.NewId;
            question.Topic = this.Topic.NewTopic.Id;

            // Links are rewritten only when the question has images; otherwise text, help and
            // answers pass through unchanged.
            if (question.Images.Count > 0)
            {
                var oldPrefixRe = GetOldPrefixRegex();
                var newPrefix = string.Format("QuestionImages/{0}/{1}", question.Id, this.Topic.Facade.NewVersion);

                question.Text = oldPrefixRe.Replace(question.Text, m => GetImagePath(newPrefix, m));
                question.Help = oldPrefixRe.Replace(question.Help, m => GetImagePath(newPrefix, m));
                if (!string.IsNullOrWhiteSpace(question.QuestionMainImg))
                {
                    question.QuestionMainImg = oldPrefixRe.Replace(question.QuestionMainImg, m => GetImagePath(newPrefix, m));
                }

                question.Answers = question.Answers.Select(a => new CourseQuestionAnswer(a.Id,
                    oldPrefixRe.Replace(a.Text, m => GetImagePath(newPrefix, m)), a.IsCorrect)).ToArray();
            }

            return question;
        }

        public QuestionDto WriteRemappedQuestion(ICoursePackageWriter writer)
        {
            var question = this.GetRemappedQuestion();
            writer.WriteObject(PackagePartitionType.PrimaryPartition, "/questions/" + question.Id, question);
            return question;
        }

        /// <summary>
        /// Applies the same rewrite in place to a finished DTO. Its own Id and Topic stay as they
        /// are, and links move under that Id and newVersion.
        /// </summary>
        public static void SetNewVersionToQuestionImages(QuestionDto questionDto, int newVersion)
        {
            if (questionDto.Images.Count > 0)
            {
                var oldPrefixRe = GetOldPrefixRegex();
                var newPrefix = string.Format("QuestionImages/{0}/{1}", questionDto.Id, newVersion);

                questionDto.Text = oldPrefixRe.Replace(questionDto.Text, m => GetImagePath(newPrefix, m));
                questionDto.Help = oldPrefixRe.Replace(questionDto.Help, m => GetImagePath(newPrefix, m));
                if (!string.IsNullOrWhiteSpace(questionDto.QuestionMainImg))
                {
                    questionDto.QuestionMainImg = oldPrefixRe.Replace(questionDto.QuestionMainImg, m => GetImagePath(newPrefix, m));
                }

                questionDto.Answers = questionDto.Answers.Select(a => new CourseQuestionAnswer(a.Id,
                    oldPrefixRe.Replace(a.Text, m => GetImagePath(newPrefix, m)), a.IsCorrect)).ToArray();
            }
        }

        protected static Regex GetOldPrefixRegex()
        {
            // Matches a link that starts with QuestionImages/ or NormativeImages/ and ends in a
            // double quote. The middle part runs to the last slash, and group path is the file
            // name plus that quote, so a link with no folder after the prefix does not match.
            // Example: NormativeImages/x/2/a.png" with the prefix QuestionImages/<newId>/5 becomes
            // QuestionImages/<newId>/5/a.png".
            return new Regex(@"(QuestionImages|NormativeImages)/((?!"").)*/(?<path>((?![""/]).)*"")");
        }

        private static string GetImagePath(string input, Match match)
        {
            return string.Format("{0}/{1}", input, match.Groups["path"]);
        }

        protected abstract QuestionDto GetQuestionStub();
    }
}
