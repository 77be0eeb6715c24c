/*
 * Represents one question of a wrapped course by its source id. The body is read from the course
 * package only when GetQuestionStub runs, so each call reads it again.
 */
using System;
using Calvanex.Courses.Model.Dto;

namespace Calvanex.Courses.Generation.Aggregation
{
    public class AggregatableCourseQuestion : AggregatableQuestion
    {
        private Guid _id;

        public AggregatableCourseQuestion(Guid id, AggregatableCourseTopic topic)
            : base(topic)
        {
            this._id = id;
        }

        protected override QuestionDto GetQuestionStub()
        {
            // The cast holds because the constructor accepts only an AggregatableCourseTopic,
            // whose facade is always an AggregatableCourseFacade.
            return ((AggregatableCourseFacade) base.Topic.Facade).RealFacade.CourseDirectory.GetFile("/questions/" + this._id).AsObject<QuestionDto>();
        }

        public override bool Equals(object obj)
        {
            var question = obj as AggregatableCourseQuestion;
            if (question == null) return false;
            // Equality uses the source id, not NewId, so two wrappers of the same stored question
            // compare equal.
            return this._id.Equals(question._id);
        }

        public override int GetHashCode()
        {
            return this._id.GetHashCode();
        }
    }
}
