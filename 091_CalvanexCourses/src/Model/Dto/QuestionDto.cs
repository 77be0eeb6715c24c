using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calvanex.Courses.Model.Dto
{
    /// <summary>
    /// A question as the course generators write it into a package (/questions/{id}): the fields
    /// of the package's QuestionStub under the same numbers, then its version, tags and main image.
    /// </summary>
    [ProtoContract]
    public class QuestionDto
    {
        public QuestionDto()
        {
            Images = new Dictionary<string, string>();
        }

        [ProtoMember(1)] public Guid Id { get; set; }

        [ProtoMember(2)] public Guid Topic { get; set; }

        [ProtoMember(3)] public string Text { get; set; }

        [ProtoMember(4)] public string Help { get; set; }

        [ProtoMember(5)] public CourseAnswerType AnswerType { get; set; }

        [ProtoMember(6)] public CourseQuestionAnswer[] Answers { get; set; }

        [ProtoMember(7)] public IDictionary<string, string> Images { get; set; }

        [ProtoMember(8)] public int Version { get; set; }

        [ProtoMember(9)] public string[] Tags { get; set; }

        [ProtoMember(10)] public string QuestionMainImg { get; set; }
    }
}
