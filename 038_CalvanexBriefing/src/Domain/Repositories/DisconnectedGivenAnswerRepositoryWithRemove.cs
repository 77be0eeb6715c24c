/*
 * Loads the given answers of one test result attempt, and deletes given answers together with
 * their answer references. GetAll reads each answer as one '#*#'-joined text value and maps the
 * parts back by position. Remove issues per-answer DELETE statements in two batches, references
 * first, so no answerreference row is left pointing at a removed answer.
 */
using System;
using System.Collections.Generic;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <summary>
    /// Фильтр, по которому нужно выгрузить дынные.
    /// </summary>
    public class GivenAnswerFilter
    {
        /// <summary>
        /// Id результата.
        /// </summary>
        public int BriefingTestResultId { get; set; }
        /// <summary>
        /// Номер попытки.
        /// </summary>
        public int AttemptNumber { get; set; }
    }

    public class DisconnectedGivenAnswerRepositoryWithRemove : BaseDisconnectedEntityRepository<GivenAnswer>, IDisconnectedEntityRepositoryWithRemove<GivenAnswer>
    {
        /// <summary>
        /// The name passed here is the table that the queries read back as _table.
        /// </summary>
        public DisconnectedGivenAnswerRepositoryWithRemove(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "GivenAnswer") { }

        /// <summary>
        /// Выгружает ответы отфильтрованные по значением в filter.
        /// </summary>
        public ICollection<GivenAnswer> GetAll(GivenAnswerFilter filter)
        {
            // The filter's two integers are formatted straight into the SQL. The join to
            // briefingtestresult keeps only answers whose result row exists, and NULL columns come
            // back as the text 'empty'.
            string sql = String.Format(@"
SELECT (
    ga.Id || '{0}' ||
    COALESCE(ga.instructionreferenceinfo::text, 'empty') || '{1}' ||
    COALESCE(ga.questionuniqueid::text, 'empty') || '{2}' ||
    COALESCE(ga.isanswered::text, 'empty') || '{3}' ||
    COALESCE(ga.serializedquestion::text, 'empty')
) AS Value 
FROM {4} ga
INNER JOIN briefingtestresult btr ON btr.id = ga.briefingtestresultid
WHERE btr.id = {5} AND ga.attemptnumber = {6}
", "#*#", "#*#", 
"#*#", "#*#",
_table, filter.BriefingTestResultId, filter.AttemptNumber);
            // Positions follow the SQL order: id, instruction reference info, question id,
            // answered flag, serialized question. Each 'empty' becomes an empty string, a default
            // Guid or false.
            return
                base.GetAll(sql,
                            properties => new GivenAnswer {Id = int.Parse(properties[0]), 
                                InstructionReferenceInfo = properties[1] != "empty" ? properties[1] : String.Empty,
                                 QuestionUniqueId = properties[2] != "empty" ? Guid.Parse(properties[2]) : new Guid(),
                                 IsAnswered = properties[3] != "empty" ? bool.Parse(properties[3]) : false,
                                 SerializedQuestion = properties[4] != "empty" ? properties[4] : String.Empty});
        }

        /// <summary>
        /// Удаляет ответы вместе с элементами AnswerReference.
        /// </summary>
		public void Remove(params GivenAnswer[] entities)
        {
            //Сначала удаляем AnswerReference
            ExecuteWithBatch(entities, e => String.Format("DELETE FROM answerreference WHERE givenanswerid = {0}", e.Id));
            //теперь сами ответы
            ExecuteWithBatch(entities, e => String.Format("DELETE FROM {0} WHERE id = {1}", _table, e.Id));
        }
    } // class
} // namespace
