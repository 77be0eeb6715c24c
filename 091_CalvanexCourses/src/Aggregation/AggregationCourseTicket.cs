/*
 * Represents one generated ticket: a number, a fresh id and the questions chosen for it. The
 * ticket is turned into a stub of new question ids and written to the tickets partition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Courses.Package;
using Calvanex.Courses.Stubs;
using Calvanex.Courses.Tickets;

namespace Calvanex.Courses.Aggregation
{
    public class AggregationCourseTicket : IQuestionGroup<AggregatableQuestion>
    {
        public AggregationCourseTicket(int number, IList<AggregatableQuestion> questions)
        {
            Id = Guid.NewGuid();
            Number = number;
            // The list passed in is kept as given, not copied.
            Questions = questions;
        }

        public TicketStub CreateStub()
        {
            var result = new TicketStub
            {
                Id = Id,
                Number = Number,
                Questions = Questions.Select(q => q.NewId).ToList(),
            };
            return result;
        }

        public TicketStub WriteTicketStub(ICoursePackageWriter writer)
        {
            var result = CreateStub();
            // Stored in the tickets partition at "/" plus the ticket id.
            writer.WriteObject(PackagePartitionType.Tickets, "/" + result.Id, result);
            return result;
        }


        public int Number { get; private set; }
        public Guid Id { get; private set; }
        public IEnumerable<AggregatableQuestion> Questions { get; private set; }
    }
}
