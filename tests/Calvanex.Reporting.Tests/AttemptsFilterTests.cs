/*
 * Builds four exam attempts that differ in type, surname and start time, then runs
 * ExamAttemptSchemaFilter over them. Each check sets a different part of AttemptsProtocolModel and
 * asserts which attempts come back and in what order. A second test checks the exceptions raised
 * for an unknown type name, a null model and a null collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Reporting.Orl;
using Xunit;

namespace Calvanex.Reporting.Tests
{
    /// <summary>
    /// The attempts protocol's filter (what a protocol over "all entities" keeps): the attempt
    /// types named in the grid ('#'-separated), the employee's name, the inclusive date range and
    /// the 1-based row range.
    /// </summary>
    public class AttemptsFilterTests
    {
        private static ExamAttemptSchema Attempt(string surname, AttemptType type, DateTime start)
        {
            return new ExamAttemptSchema
            {
                Id = Guid.NewGuid(),
                EmployeeMapped = new CachedEmployeeSchema { Surname = surname, Name = "Ivan" },
                AttemptTypeMapped = type,
                StartTime = start
            };
        }

        private readonly ExamAttemptSchema _ordinary = Attempt("Ivanov", AttemptType.Ordinary, new DateTime(2026, 3, 5, 10, 0, 0));
        private readonly ExamAttemptSchema _routing = Attempt("Petrov", AttemptType.Routing, new DateTime(2026, 3, 6));
        private readonly ExamAttemptSchema _exam = Attempt("Ivanova", AttemptType.Exam, new DateTime(2026, 3, 5));
        private readonly ExamAttemptSchema _prepare = Attempt("Sidorov", AttemptType.Prepare, new DateTime(2026, 3, 1));

        /// <summary>
        /// Returns a new list on every read, always in the order ordinary, routing, exam, prepare;
        /// the row-range case depends on this order.
        /// </summary>
        private ICollection<ExamAttemptSchema> All => new List<ExamAttemptSchema> { _ordinary, _routing, _exam, _prepare };

        [Fact]
        public void Filter_KeepsTheNamedTypesWithinTheDates_AndByDefaultTheThreeProtocolTypes()
        {
            // With the range March 2 to March 5, routing (March 6) falls after the end date, and
            // exam and prepare are not among the named types. Only the ordinary attempt remains,
            // and it starts at 10:00 on the end date, so the end day counts in full.
            var byTypesAndDates = new ExamAttemptSchemaFilter(new AttemptsProtocolModel
            {
                AttemptTypes = "Ordinary#Routing", DateBegin = new DateTime(2026, 3, 2), DateEnd = new DateTime(2026, 3, 5)
            }).ApplyTo(All);
            Assert.Equal(new[] { _ordinary }, byTypesAndDates);

            // The name match is trimmed and case-insensitive: " IVANOV " keeps Ivanov but not
            // Ivanova.
            var byName = new ExamAttemptSchemaFilter(new AttemptsProtocolModel { FullName = " IVANOV " }).ApplyTo(All);
            Assert.Equal(new[] { _ordinary }, byName);

            // Rows 2 to 2, counted from 1, select the second attempt left after the default types
            // are applied.
            var secondRow = new ExamAttemptSchemaFilter(new AttemptsProtocolModel { RangeBegin = 2, RangeEnd = 2 }).ApplyTo(All);
            Assert.Equal(new[] { _routing }, secondRow);
        }

        [Fact]
        public void Filter_RefusesAnUnknownTypeName_AndMissingInput()
        {
            // The type name "Nonsense" does not match any AttemptType, so it is expected to raise
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => new ExamAttemptSchemaFilter(new AttemptsProtocolModel { AttemptTypes = "Ordinary#Nonsense" }).ApplyTo(All));
            Assert.Throws<ArgumentNullException>(() => new ExamAttemptSchemaFilter(null));
            Assert.Throws<ArgumentNullException>(() => new ExamAttemptSchemaFilter(new AttemptsProtocolModel()).ApplyTo(null));
        }
    }
}
