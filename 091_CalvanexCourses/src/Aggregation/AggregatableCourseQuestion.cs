/*
 * Represents a question taken from an existing course by its source id. Its stub is read from that
 * course's package on demand, and its image links are matched against the source course's version.
 */
using System;
using System.Text.RegularExpressions;
using Calvanex.Courses.Package;
using Calvanex.Courses.Stubs;

namespace Calvanex.Courses.Aggregation
{
    public class AggregatableCourseQuestion : AggregatableQuestion
    {
        private Guid _id;

        public AggregatableCourseQuestion(Guid id, AggregatableCourseTopic topic) 
            : base(topic)
        {
            this._id = id;
        }

        protected override Regex GetOldPrefixRegex(Guid oldId)
        {
            // Links in a source course carry that course's own version, so for id G and source
            // version 3 the pattern matches "QuestionImages/G/3" and "NormativeImages/G/3". Any
            // other facade type falls back to the base pattern.
            var facade = Topic.Facade as AggregatableCourseFacade;
            if (facade == null)
                return base.GetOldPrefixRegex(oldId);
            return new Regex(string.Format("(QuestionImages|NormativeImages)/{0}/{1}", oldId, facade.RealFacade.CourseInfo.Version));

        }

        protected override QuestionStub GetQuestionStub()
        {
            // Requires the topic's facade to be an AggregatableCourseFacade, because the cast
            // throws otherwise. Each call reads the file again.
            var facade = (AggregatableCourseFacade) Topic.Facade;
            var file = facade.RealFacade.CourseDirectory.GetFile("/questions/" + _id);
            return file.AsObject<QuestionStub>();
        }

        public override bool Equals(object obj)
        {
            // Equality and hash use the source id only, so the same source question compares equal
            // across topics even though each instance has its own NewId.
            var other = obj as AggregatableCourseQuestion;
            if (other == null)
                return false;
            return _id.Equals(other._id);
        }

        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }
    }
}
