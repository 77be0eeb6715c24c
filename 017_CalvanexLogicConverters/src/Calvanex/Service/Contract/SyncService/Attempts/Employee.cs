/*
 * Plain sync-contract parts of an attempt: the employee with company and positions, the group with
 * its exam period, and the ticket with its number, unique id and question count.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Service.Contract.SyncService.Attempts
{
    public class Employee
    {
        public string Number { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string ThirdName { get; set; }
        public string Company { get; set; }
        public List<Position> Positions { get; set; }
    }

    public class Position
    {
        public string Name { get; set; }
    }

    public class Group
    {
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Both period bounds are non-nullable DateTime, so a group always carries a start and an
        /// end.
        /// </summary>
        public DateTime ExamPeriodBegin { get; set; }
        public DateTime ExamPeriodEnd { get; set; }
    }

    public class Ticket
    {
        public int Number { get; set; }
        public Guid UniqueId { get; set; }
        public int QuestionsCount { get; set; }
    }
}
