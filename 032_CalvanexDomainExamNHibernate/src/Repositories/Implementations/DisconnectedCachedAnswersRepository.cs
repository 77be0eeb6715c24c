/*
 * Loads the CachedAnswers table into a map from question id to a map of answer number to answer
 * text. Rows are read sorted by QuestionId, then Number, and folded in a single pass that closes
 * one group each time the question id changes.
 */
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
	public class DisconnectedCachedAnswersRepository : BaseDisconnectedEntityRepository<IDictionary<int, Dictionary<int, string>>>
    {
        public DisconnectedCachedAnswersRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "CachedAnswers")
        {
        }

        public IDictionary<int, Dictionary<int, string>> GetAll()
        {
            var query = $@"
SELECT (
Text || '#*#' || 
Number || '#*#' || 
QuestionId
) AS Value
FROM {_table}
ORDER BY QuestionId, Number";

            var answers = new Dictionary<int, Dictionary<int, string>>();
            var answerGroup = new Dictionary<int, string>();
            // The first group starts empty and this starts at 0, so unless the first QuestionId is
            // 0, the first row takes the else branch and opens a group. For example, rows (A,1,5),
            // (B,2,5), (C,1,7) give {5:{1:A,2:B}, 7:{1:C}}.
            var previousRelatedTicketQuestionId = 0;

            foreach (var answer in _nativeDbConnection.GetList(query))
            {
                var properties = SplitEntityOnProperties(answer);
                var relatedTicketQuestionId = int.Parse(properties[2]);
                // This relies on the ORDER BY keeping each question's rows adjacent; a second run
                // of the same id would call answers.Add with an existing key and throw.
                if (relatedTicketQuestionId == previousRelatedTicketQuestionId)
                {
                    answerGroup.Add(int.Parse(properties[1]), properties[0]);
                }
                else
                {
                    if (answerGroup.Any())
                    {
                        answers.Add(previousRelatedTicketQuestionId, answerGroup);
                    }
                    previousRelatedTicketQuestionId = relatedTicketQuestionId;
                    answerGroup = new Dictionary<int, string>();
                    answerGroup.Add(int.Parse(properties[1]), properties[0]);
                }
            }
            // The last group is never closed inside the loop, so it is added here. With no rows,
            // nothing is added and an empty map is returned.
            if (answerGroup.Any())
            {
                answers.Add(previousRelatedTicketQuestionId, answerGroup);
            }

            return answers;
        }
    }
}
