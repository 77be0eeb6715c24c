/*
 * Runs GroupingPagingValues.ApplyTo over three in-memory AttemptResult rows, grouping by
 * TicketNumber and sorting by MaterialFullName, then checks the group keys and the row order
 * inside a group.
 */
using System;
using System.Linq;
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Xunit;

namespace Calvanex.ExamDomain.Tests
{
    /// <summary>
    /// The attempts archive grouped by a column, as its grouped pages are built.
    /// </summary>
    public class AttemptGroupingTests
    {
        [Fact]
        public void Attempts_GroupedByTicketNumber_FallIntoOneGroupPerTicket()
        {
            var attempts = new[]
            {
                new AttemptResult { AttemptId = Guid.NewGuid(), TicketNumber = 3, MaterialFullName = "Electrical safety" },
                new AttemptResult { AttemptId = Guid.NewGuid(), TicketNumber = 5, MaterialFullName = "Electrical safety" },
                new AttemptResult { AttemptId = Guid.NewGuid(), TicketNumber = 3, MaterialFullName = "Fire safety" }
            };

            var groups = new GroupingPagingValues { GroupByColumn = "TicketNumber", SortByColumn = "MaterialFullName" }
                .ApplyTo(attempts.AsQueryable())
                .ToList();

            // Keys are compared as objects, the form the grouping returns. Three rows give two
            // groups because both ticket-3 rows share one.
            Assert.Equal(new object[] { 3, 5 }, groups.Select(g => g.Key).ToArray());
            // Inside the ticket-3 group, rows follow the MaterialFullName sort.
            Assert.Equal(new[] { "Electrical safety", "Fire safety" }, groups[0].Select(a => a.MaterialFullName).ToArray());
        }
    }
}
