/*
 * Migrates primary briefings into customizable briefings. It runs only when the applied key is
 * absent, then runs the migration script, then ModifyData. For each profession that has a primary
 * briefing, it creates a new customizable briefing. It copies the passed results of that
 * profession's workers into the new briefing and links the new briefing to the old briefing and to
 * the instructions. It also links the profession to it as a non-primary briefing. It then removes
 * the primary links, drops the instruction reference table, and writes the applied key.
 */
using Calvanex.Briefing.UpdatePolicies.From_3_4_3_To_3_5_0;
using Calvanex.Core.Update;
using Calvanex.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System.Linq;
using System;

namespace Calvanex.Briefing.UpdatePolicies.From_3_6_0_To_3_6_1
{
    [PolicyAttribute(from: "3.6.0", to: "3.6.1")]
    public class Policy : PolicyBase
    {
        /// <summary>
        /// The same text is written as a literal at the end of ModifyData. Both must stay equal, or
        /// the check at the start will not see that the policy ran.
        /// </summary>
        public static readonly string policyAppliedKey = "calvanex/update-policy/3.6.0-3.6.1/has-been-applied";

        public override void ModifyStructureAndData(IUnitOfWorkFactory uowFactory, IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            var settingRepository = new DisconnectedSettingRepository(new NativeDbConnectionBasedOnExternalSessionManager(sessionManager));

            if (settingRepository.GetAll(new SettingFilter { Ids = new string[] { policyAppliedKey } }).Count > 0)
            {
                return;
            }

            // Run script
            base.ModifyStructure(repoFactory, sessionManager);
            ModifyData(repoFactory, sessionManager);
        }

        /// <summary>
        /// All the data is read into memory before any insert, so the inserts below do not change
        /// what is iterated.
        /// </summary>
        protected override void ModifyData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            var disconnectedFlattenedProfessionRepository = new DisconnectedFlattenedProfessionRepository(new NativeDbConnectionBasedOnExternalSessionManager(sessionManager));
            var professionsByBriefing = disconnectedFlattenedProfessionRepository.GetAll()
                .GroupBy(p => p.MainBriefingId);

            // int.Parse throws if this setting is missing or is not a whole number, and in that
            // case nothing below runs. The value is used as a percentage.
            var acceptableErrorCount = int.Parse(Sql.ExecuteScalar<string>("SELECT value FROM setting WHERE id = 'briefing/acceptable-error-count'", sessionManager));
            foreach (var professionGroup in professionsByBriefing) //групируем по брифингу
            {
                // The numbering restarts for each old briefing. For example, two professions on
                // briefing "Safety" get "Safety" with suffix 1 and suffix 2.
                int customizableBriefingNumber = 1;
                foreach (var profession in professionGroup) //проходим по профессиям старого брифинга
                {
                    // Single quotes are doubled for the SQL literal, so O'Neil becomes O''Neil.
                    var briefingName = profession.MainBriefingName.Replace("'", "''");
                    // maxerrors is the floor of the percentage of the question count. With 15 and
                    // 7 questions that is floor(1.05) = 1, and with 10 and 20 questions it is 2.
                    // RETURNING id gives the new briefing id.
                    var customizablebriefingid = Sql.ExecuteScalar<int>($@"
INSERT INTO briefing (Name, UniqueId, HasStreamingContent, questionsinticket, maxerrors, iscustomizable, customizablebriefingtype, isactive, islocked, createdate) VALUES (
    '{briefingName} (настраиваемый {customizableBriefingNumber})',
    '{Guid.NewGuid()}',
    false,
    {profession.MainBriefingQuestionInTicket},
    {Math.Floor(acceptableErrorCount / 100.00 * profession.MainBriefingQuestionInTicket)},
    true,
    'Period',
    true,
    false,
    now()
) RETURNING id;", sessionManager);

                    //Создадим записи о событиях брифингов для работников из старого брифинга
                    Sql.ExecuteNonQuery($@"
INSERT INTO ""Calvanex"".briefingtestresult
	(testuniqueid,
	actualdate,
	briefingtype,
	attemptnumber,
	ispassed,
	iscomplete,
	workerid,
	briefingid)
SELECT
	'00000000-0000-0000-0000-000000000000',
	btr.actualdate,
	'Primary',
	0,
	TRUE,
	FALSE,
	btr.workerid,
	{customizablebriefingid}
FROM
	""Calvanex"".briefingtestresult btr
LEFT JOIN ""Calvanex"".worker w ON
	btr.workerid = w.id
LEFT JOIN ""Calvanex"".professionreference pr ON
	w.id = pr.workerid
LEFT JOIN ""Calvanex"".profession p ON
	pr.professionid = p.id
LEFT JOIN ""Calvanex"".briefing___profession bp ON
	bp.professionid = p.id
WHERE
	bp.isprimary
	AND btr.briefingid = {profession.MainBriefingId}
	AND p.id = {profession.Id}
	AND btr.briefingtype IN ('Primary', 'Repeated')
	AND btr.ispassed = TRUE;", sessionManager);

                    //Привяжем старый брифинг к новому настраиваемому брифингу
                    Sql.ExecuteNonQuery($@"INSERT INTO customizablebriefing___briefing (customizablebriefingid, briefingid) VALUES ({customizablebriefingid}, {profession.MainBriefingId})", sessionManager);
                   
                    // Professions without an instruction have a null list and get no instruction
                    // links.
                    if (profession.InsctructionIds != null)
                    {
                        foreach (var instructionId in  profession.InsctructionIds)
                        {
                            Sql.ExecuteNonQuery($@"INSERT INTO customizablebriefing___instruction (customizablebriefingid, instructionid) VALUES ({customizablebriefingid}, {instructionId})", sessionManager);
                        }
                    }

                    //Перепривяжем профессии c старого брифинга сразу к новому
                    Sql.ExecuteNonQuery(@"INSERT INTO briefing___profession (professionid, briefingid, ""period"", isprimary)"
                        +$@"VALUES ({profession.Id}, {customizablebriefingid}, {profession.MainBriefingPeriod}, false)", sessionManager);

                    customizableBriefingNumber++;
                }

            }
            
            //Удали всю информацию о primary брифингах у профессий
            Sql.ExecuteNonQuery("DELETE FROM briefing___profession WHERE isprimary = true;", sessionManager);
            // The instruction links were read through GetAll before this point, so the table can
            // be dropped.
            Sql.ExecuteNonQuery("DROP TABLE IF EXISTS professioninstructionreference;", sessionManager);

            //Запись факта применения новой схемы
            Sql.ExecuteNonQuery("INSERT INTO setting (Id, Value, Type) VALUES ('calvanex/update-policy/3.6.0-3.6.1/has-been-applied', 'True', 'System.Boolean');", sessionManager);
        }
    }
}
