/*
 * Maps one question slot of an attempt to AttemptQuestionTasks, with answer state, an order
 * column, and required links to its question and attempt that are cascaded on save.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class AttemptQuestionTaskMap : ClassMap<AttemptQuestionTaskSchema>
    {
        public AttemptQuestionTaskMap()
        {
            Table("AttemptQuestionTasks");

            Id(t => t.Id).GeneratedBy.Identity();
            Map(t => t.IsCorrect).Not.Nullable();
            Map(t => t.IsAnswered).Not.Nullable();
            // The column name is quoted because order is an SQL reserved word, which would break
            // DDL and queries unquoted.
            Map(t => t.Order, "\"order\"").Not.Nullable();
            Map(t => t.AnswerTimestamp);
            Map(t => t.AnswerText);
            Map(t => t.GivenAnswerNumbersMapped);

            References(t => t.QuestionMapped,
                       "QuestionId").Not.Nullable().Cascade.SaveUpdate();
            References(t => t.AttemptMapped,
                       "AttemptId").Not.Nullable().Cascade.SaveUpdate();
        }
    }
}
