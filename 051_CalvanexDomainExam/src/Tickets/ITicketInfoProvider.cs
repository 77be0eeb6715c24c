/*
 * Fetches ticket information for an attempt by its Guid.
 */
using Calvanex.Domain.Exam.Entities.Pseudo;
using System;

namespace Calvanex.Domain.Exam.Tickets
{
    public interface ITicketInfoProvider
    {
        TicketInfo GetByAttemptId(Guid attemptId);
    }
}
