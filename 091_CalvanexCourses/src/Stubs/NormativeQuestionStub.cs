/*
 * Protobuf-serialized normative question; ToMember passes the stub together with the facade's
 * Items to the NormativeQuestion constructor.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calvanex.Courses.Stubs
{
    [ProtoContract]
    public class NormativeQuestionStub : StubBase<INormativeFacade, NormativeQuestion>
    {
        public NormativeQuestionStub()
        {
            // Only Images starts empty; the Answers and DocumentItems arrays stay null until
            // assigned.
            Images = new Dictionary<string, string>();
        }

        /// <summary>
        /// The tag numbers are the wire identity, so renumbering them breaks reading data that was
        /// already serialized.
        /// </summary>
        [ProtoMember(1)] public override Guid Id { get; set; }

        [ProtoMember(2)] public string Text { get; set; }

        [ProtoMember(3)] public string Help { get; set; }

        [ProtoMember(4)] public CourseAnswerType AnswerType { get; set; }

        [ProtoMember(5)] public CourseQuestionAnswer[] Answers { get; set; }

        [ProtoMember(6)] public Guid[] DocumentItems { get; set; }

        [ProtoMember(7)] public Dictionary<string, string> Images { get; set; }

        public override NormativeQuestion ToMember(INormativeFacade facade)
        {
            return new NormativeQuestion(this, facade.Items);
        }
    }
}
