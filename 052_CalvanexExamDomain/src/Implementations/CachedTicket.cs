/*
 * Holds a ticket number, its timestamp and the course questions it contains.
 */
using Calvanex.Exam.Domain.Entities;
using System;

namespace Calvanex.Exam.Domain.Implementations;

public class CachedTicket
{
    public int TicketNumber { get; set; }
    public DateTime Timestamp { get; set; }
    public CourseQuestion[] Questions { get; set; }
}
