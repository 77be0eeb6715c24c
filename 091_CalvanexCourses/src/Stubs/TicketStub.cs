/*
 * Protobuf-serialized ticket holding its number and question Guids, converted to a CourseTicket
 * using the facade's Questions.
 */
using System;
using System.Collections.Generic;
using JALNOTIX.Core;
using Calvanex.Courses.Tickets;
using ProtoBuf;

namespace Calvanex.Courses.Stubs
{
    [ProtoContract]
    public class TicketStub : StubBase<ICourseFacade, CourseTicket>, IQuestionGroup<Guid>
    {
        [ProtoMember(1)] public override Guid Id { get; set; }

        [ProtoMember(2)] public int Number { get; set; }

        /// <summary>
        /// Not initialized, so it stays null unless set; the IQuestionGroup view below returns this
        /// same list.
        /// </summary>
        [ProtoMember(3)] public IList<Guid> Questions { get; set; }

        public override CourseTicket ToMember(ICourseFacade facade)
        {
            return new CourseTicket(this, facade.Questions);
        }

        IEnumerable<Guid> IQuestionGroup<Guid>.Questions
        {
            get { return Questions; }
        }
    }
}
