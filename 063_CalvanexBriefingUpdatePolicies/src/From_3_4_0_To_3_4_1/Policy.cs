/*
 * Upgrades 3.4.0 to 3.4.1 in two overridden steps. ModifyStructure adds four columns to the
 * terminal, answer reference and briefing tables when they are missing, then runs the base
 * structure step. ModifyData fills QuestionTextHash with a lowercase hex MD5 of the question text
 * for given answers that lack one. It also replaces the placeholder CreateDate on briefings with
 * today's date. The placeholder '0000-00-00 00:00:00' is the default given to CreateDate in
 * ModifyStructure, and ModifyData matches that same literal.
 */
using Calvanex.Core.Update;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Calvanex.Briefing.UpdatePolicies.From_3_4_0_To_3_4_1
{
    [PolicyAttribute("3.4.0", "3.4.1")]
    public class Policy : PolicyBase
    {
        protected override void ModifyStructure(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            var session = sessionManager.Get();
            /// Add "IsStartingFromPreshiftBriefing" column to "Terminal" table if needed
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Terminal", "IsStartingFromPreshiftBriefing", "BOOL NOT NULL DEFAULT 0");
            /// Add "Content" column to "AnswerReference" table if needed
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_AnswerReference", "Content", "TEXT");
            /// Add "CreateDate" column to "Briefing" table if needed
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing", "CreateDate", "DATETIME NOT NULL DEFAULT '0000-00-00 00:00:00'");
            /// Add "DisallowExit" column to "Terminal" table if needed
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Terminal", "DisallowExit", "BOOL NOT NULL DEFAULT 0");

            Log.Info("Applying sql script");
            base.ModifyStructure(repoFactory, sessionManager);
        }

        protected override void ModifyData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            var disconnectedGivenAnswerRepository = new DisconnectedGivenAnswerRepository(new NativeDbConnectionBasedOnExternalSessionManager(sessionManager));
            var givenAnswers = disconnectedGivenAnswerRepository.GetAll();

            // Answers are hashed in parallel. Each body writes only its own object, and
            // ComputeMD5Hash creates a new MD5 instance per call, so no hasher is shared between
            // threads.
            Parallel.ForEach(givenAnswers, (e, state, i) =>
            {
                e.QuestionTextHash = ComputeMD5Hash(e.QuestionText);
            });

            // Update takes an array, so the collection is copied into an array of the same size.
            var entities = new GivenAnswer_3_4_1[givenAnswers.Count];
            givenAnswers.CopyTo(entities, 0);
            disconnectedGivenAnswerRepository.Update(entities);

            // Only the date part is kept, formatted year-month-day without a time.
            var currentDate = DateTime.Today.ToString("yyyy-MM-dd");
            // Only briefings still holding the placeholder are changed, so a rerun leaves dates
            // already set.
            Sql.ExecuteNonQuery($"UPDATE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing SET CreateDate = '{currentDate}' WHERE CreateDate = '0000-00-00 00:00:00';", sessionManager);
        }

        /// <summary>
        /// Each of the 16 hash bytes becomes two lowercase hex digits through "x2", giving 32
        /// characters; byte 0x0A becomes "0a". A null content would make GetBytes throw, but the
        /// repository's filter returns only non-blank texts.
        /// </summary>
        private string ComputeMD5Hash(string content)
        {
            using (var md5 = new MD5CryptoServiceProvider())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(content));
                var sb = new StringBuilder();

                for (var i = 0; i < hash.Length; i++)
                {
                    sb.Append(hash[i].ToString("x2"));
                }

                return sb.ToString();
            }
        }
    }
}
