using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calvanex.Courses.Model.Dto
{
    /// <summary>
    /// A normative's question as the normative generator writes it into a package (/questions/{id}):
    /// the fields of the package's NormativeQuestionStub under the same numbers.
    /// </summary>
    [ProtoContract]
    public class NormativeQuestionDto
    {
        public NormativeQuestionDto()
        {
            Images = new Dictionary<string, string>();
        }

        [ProtoMember(1)] public Guid Id { get; set; }

        [ProtoMember(2)] public string Text { get; set; }

        [ProtoMember(3)] public string Help { get; set; }

        [ProtoMember(4)] public Calvanex.Domain.Common.Questions.CourseAnswerType AnswerType { get; set; }

        [ProtoMember(5)] public Calvanex.Courses.CourseQuestionAnswer[] Answers { get; set; }

        [ProtoMember(6)] public Guid[] DocumentItems { get; set; }

        [ProtoMember(7)] public Dictionary<string, string> Images { get; set; }
    }
}
