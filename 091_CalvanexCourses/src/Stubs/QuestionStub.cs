/*
 * Protobuf-serialized course question; ToMember builds a CourseQuestion from the stub and the
 * facade's Topics.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calvanex.Courses.Stubs
{
    [ProtoContract]
    public class QuestionStub : StubBase<ICourseFacade, CourseQuestion>
    {
        public QuestionStub()
        {
            // Only Images is initialized; Answers and Tags remain null until assigned.
            Images = new Dictionary<string, string>();
        }

        [ProtoMember(1)] public override Guid Id { get; set; }

        [ProtoMember(2)] public Guid Topic { get; set; }

        [ProtoMember(3)] public string Text { get; set; }

        [ProtoMember(4)] public string Help { get; set; }

        [ProtoMember(5)] public CourseAnswerType AnswerType { get; set; }

        [ProtoMember(6)] public CourseQuestionAnswer[] Answers { get; set; }

        [ProtoMember(7)] public Dictionary<string, string> Images { get; set; }

        /// <summary>
        /// Tags jump from 7 to 9. Existing numbers must stay fixed so that data written earlier
        /// still maps to the same properties.
        /// </summary>
        [ProtoMember(9)] public string[] Tags { get; set; }

        [ProtoMember(10)] public string QuestionMainImg { get; set; }
 
        public override CourseQuestion ToMember(ICourseFacade facade)
        {
            return new CourseQuestion(this, facade.Topics);
        }
    }
}
