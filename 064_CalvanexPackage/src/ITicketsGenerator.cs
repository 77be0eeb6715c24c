/*
 * Tickets generator that reports its parameters, opens its generator document as a stream and
 * builds tickets from given topics.
 */
using System.Collections.Generic;
using System.IO;
using Calvanex.Package.Contracts.Courses.Tickets;

namespace Calvanex.Package;

public interface ITicketsGenerator
{
    TicketsInfo GetInfo();

    Stream OpenGeneratorDocument();

    IEnumerable<TicketDto> GenerateTickets(IList<TopicDto> topics);
}
