/*
 * Records one chosen answer id under the TestResult it belongs to.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Calvanex.Domain.LearningCenter.Entities
{
    using JALNOTIX.Core.Data;

    public class TestAnswer : Entity<Int32>
    {
        public virtual TestResult TestResult { get; set; }

        public virtual Int32 AnswerId { get; set; }
    }
}
