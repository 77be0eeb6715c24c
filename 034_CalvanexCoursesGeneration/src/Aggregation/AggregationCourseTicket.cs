/*
 * One generated ticket: a new Guid, a number and the chosen questions. CreateStub maps each
 * question to its NewId, which matches the id WriteRemappedQuestion writes because NewId is
 * generated once per wrapper. WriteTicketStub stores the stub in the secondary partition under "/"
 * plus the ticket id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Courses;
using Calvanex.Courses.Model.Dto;
using Calvanex.Courses.Package;
using Calvanex.Courses.Tickets;

namespace Calvanex.Courses.Generation.Aggregation
{
    public class AggregationCourseTicket : IQuestionGroup<AggregatableQuestion>
    {
        public AggregationCourseTicket(int number, IList<AggregatableQuestion> questions)
        {
            this.Id = Guid.NewGuid();

            this.Number = number;
            // The list is kept by reference and enumerated again on each CreateStub.
            this.Questions = questions;
        }

        public TicketDto CreateStub()
        {
            return new TicketDto
                       {
                           Id = Id,
                           Number = Number,
                           Questions = Questions.Select(q => q.NewId).ToList()
                       };
        }

        public TicketDto WriteTicketStub(ICoursePackageWriter writer)
        {
            var ticket = this.CreateStub();
            writer.WriteObject(PackagePartitionType.SecondaryPartition, "/" + ticket.Id, ticket);
            return ticket;
        }

        public int Number { get; private set; }

        public Guid Id { get; private set; }

        public IEnumerable<AggregatableQuestion> Questions { get; private set; }
    }
}
