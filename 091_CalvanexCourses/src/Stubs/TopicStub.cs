/*
 * Protobuf-serialized course topic holding Guid lists for Questions, Documents, Scorms,
 * PdfDocuments and Trainings. ToMember passes the stub to CourseTopic together with the matching
 * facade collections.
 */
using System;
using System.Collections.Generic;
using JALNOTIX.Core;
using Calvanex.Courses.Tickets;
using ProtoBuf;

namespace Calvanex.Courses.Stubs
{
    [ProtoContract]
    public class TopicStub : StubBase<ICourseFacade, CourseTopic>, IQuestionGroup<Guid>
    {
        /// <summary>
        /// All five lists start empty with zero capacity, so a topic that has nothing in a list
        /// still enumerates and counts without null checks.
        /// </summary>
        public TopicStub()
        {
            Questions = new List<Guid>(0);
            Documents = new List<Guid>(0);
            Scorms = new List<Guid>(0);
            PdfDocuments = new List<Guid>(0);
            Trainings = new List<Guid>(0);
        }

        [ProtoMember(1)] public override Guid Id { get; set; }

        [ProtoMember(2)] public string Name { get; set; }

        [ProtoMember(3)] public string Description { get; set; }

        //Not so good, but need for ticket generating
        [ProtoMember(4)] public IList<Guid> Questions { get; set; }

        [ProtoMember(5)] public IList<Guid> Documents { get; set; }

        [ProtoMember(6)] public IList<Guid> Scorms { get; set; }

        [ProtoMember(7)] public IList<Guid> PdfDocuments { get; set; }

        [ProtoMember(8)] public IList<Guid> Trainings { get; set; }

        [ProtoMember(9)] public int TrainingInteractiveModulesCount { get; set; }

        public override CourseTopic ToMember(ICourseFacade facade)
        {
            return new CourseTopic(this, facade.Questions, facade.Documents, facade.Scorms, facade.PdfDocuments, facade.Trainings);
        }

        /// <summary>
        /// Exposes Questions to the ticket generators, which read a topic's question Guids through
        /// IQuestionGroup.
        /// </summary>
        IEnumerable<Guid> IQuestionGroup<Guid>.Questions
        {
            get { return Questions; }
        }
    }
}
