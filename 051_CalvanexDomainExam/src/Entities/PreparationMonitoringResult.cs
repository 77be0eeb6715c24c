/*
 * Preparation record for an employee: employee id, start time, optional end time and IP address,
 * plus the employee's name, company, placement, number and Snils as strings. It is an IEntity<int>
 * keyed by Id.
 */
using System;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.Entities
{
    public class PreparationMonitoringResult : IEntity<int>
    {
        public virtual int Id { get; set; }

        public virtual Guid EmployeeId { get; set; }

        public virtual DateTime StartPreparationDate { get; set; }

        /// <summary>
        /// Stays null until an end date is set.
        /// </summary>
        public virtual DateTime? EndPreparationDate { get; set; }

        public virtual string IPAddress { get; set; }

        // The employee's own data, read with the result by the preparation monitoring protocol.
        public virtual string EmployeeFullName { get; set; }

        public virtual string CompanyName { get; set; }

        public virtual string PlacementName { get; set; }

        public virtual string Number { get; set; }

        public virtual string Snils { get; set; }

        #region IEntity impl

        /// <summary>
        /// Untyped key for IEntity. The setter unboxes to int, so any other boxed type throws
        /// InvalidCastException.
        /// </summary>
        object IEntity.Id
        {
            get => this.Id;
            set => Id = (int)value;
        }

        #endregion
    }
}
