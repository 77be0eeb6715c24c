/*
 * Raw SQL access to briefing test data for the 3.5.0 to 3.5.1 step. It finds wrong answers in
 * failed tests that still have no serialized question, lists the instruction paths of a briefing,
 * and stores a serialized question on a given answer.
 */
using System.Collections.Generic;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.UpdatePolicies.From_3_5_0_To_3_5_1 {
	public class DisconnectedBriefingRepository : BaseDisconnectedEntityRepository<BriefingPathWithGivenAnswer> {
		public DisconnectedBriefingRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "briefingtestresult") {
		}

		/// <summary>
		/// Each row is packed as briefing id, path (NULL becomes empty), question guid and
		/// given-answer id. The mapper parses parts 0, 2 and 3, so a malformed id or guid throws.
		/// </summary>
		public ICollection<BriefingPathWithGivenAnswer> GetBriefings() {
			var sql = string.Format(@"
SELECT (b.id || '{0}' || 
        COALESCE(path, '') || '{1}' || 
        ga.questionuniqueid || '{2}' || 
        ga.id) as Value
FROM briefingtestresult btr, givenanswer ga, briefing b
WHERE btr.id = ga.resultid
  AND btr.briefingid = b.id
  AND btr.ispassed = false
  AND ga.iscorrect = false 
  AND ga.serializedquestion is null ",
				ElementDelimiter,
				ElementDelimiter,
				ElementDelimiter);
			return GetAll(sql, properties => new BriefingPathWithGivenAnswer() {
				briefingPath = new BriefingPath() {Id = int.Parse(properties[0]), Path = properties[1]},
				givenAnswerInfo = new GivenAnswerInfo() {GivenAnswerId = int.Parse(properties[3]), QuestionId = System.Guid.Parse(properties[2])}
			});
		}

		public ICollection<string> GetInstructionsPathsForBriefing(int briefingId) {
			var sql = string.Format(@"
SELECT (Path) as Value
FROM briefinginstructionset bis, briefinginstructionset___instruction bisi, instruction i
WHERE bis.briefingid = {0}
  AND bis.id = bisi.briefinginstructionsetid
  AND i.id = bisi.instructionid ", briefingId);
			return _nativeDbConnection.GetList(sql);
		}

		/// <summary>
		/// Single quotes are doubled for the SQL literal. A null question is written as an empty
		/// string.
		/// </summary>
		public void Update(int id, string serializedQuestion) {
			var escapedQuestion = serializedQuestion == null ? null : serializedQuestion.Replace("'", "''");
			_nativeDbConnection.ExecuteUpdate(string.Format("UPDATE givenanswer Set serializedquestion = '{0}' WHERE id = {1};", escapedQuestion, id));
		}
	}

	public class GivenAnswerInfo {
		public System.Guid QuestionId { get; set; }
		public int GivenAnswerId { get; set; }
	}
}
