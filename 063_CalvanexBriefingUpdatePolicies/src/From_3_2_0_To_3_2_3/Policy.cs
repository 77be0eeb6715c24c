/*
 * Migrates data from 3.2.0 to 3.2.3, guarded by a marker row in the configuration setting table so
 * the work below is skipped once that row exists. When the marker is absent it recomputes briefing
 * unique ids from their names and writes the marker. It then inserts two journal templates. Last,
 * for each worker it clears the primary flag on every primary profession reference except the
 * first.
 */
using Calvanex.Core.Update;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Calvanex.Briefing.UpdatePolicies.From_3_2_0_To_3_2_3
{
    [PolicyAttribute("3.2.0", "3.2.3")]
    public class Policy : PolicyBase
    {
        protected override void ModifyData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            var nativeDbConnection = new NativeDbConnectionBasedOnExternalSessionManager(sessionManager);
            var disconnectedBriefingValueObjectRepository = new DisconnectedBriefingValueObjectRepository(nativeDbConnection);
            var disconnectedKVPartitionRepository = new DisconnectedKVPartitionRepository(nativeDbConnection);

            // The marker key is searched for in the full settings list; if any row has it, the
            // method returns before changing anything.
            if (disconnectedKVPartitionRepository.GetAll().Any(e => e.Key == "calvanex/update-policy/3.2.0-3.2.3/has-been-applied"))
            {
                return;
            }

            // Only briefings that already have a non-empty UniqueId are recomputed; rows holding
            // Guid.Empty keep it.
            var briefings = disconnectedBriefingValueObjectRepository
                .GetAll()
                .Where(b => (b.UniqueId != Guid.Empty))
                .ToArray();
            foreach (var b in briefings)
            {
                // The 16-byte MD5 of the trimmed UTF-8 name becomes the Guid, so names differing
                // only in outer spaces, such as "Fire " and "Fire", get the same id. A NULL name
                // was mapped to string.Empty, so Trim is never called on null.
                b.UniqueId = new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(b.Name.Trim())));
            }
            disconnectedBriefingValueObjectRepository.Update(briefings);

            // The marker is stored as the text "True" with type name System.Boolean, and the check
            // above matches it by key alone.
            disconnectedKVPartitionRepository.Insert(new KVPartition
            {
                Key = "calvanex/update-policy/3.2.0-3.2.3/has-been-applied",
                Value = "True",
                Type = "System.Boolean"
            });

            /// Добавляем два новых шаблона журналов
            Sql.ExecuteNonQuery(
@"
INSERT INTO Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Journal (Name, TemplatePath, IsUserTemplate)
VALUES (
   'Журнал учета инструктажей по пожарной безопасности',
   'FireSafety.xslt',
   0
),(
   'Журнал регистрации инструктажа на рабочем месте',
   'StaffBriefingsRegistrationInWorkplace.xslt',
   0
);
", sessionManager);

            var disconnectedProfessionReferencePartitionRepository = new DisconnectedProfessionReferencePartitionRepository(nativeDbConnection);

            var primaryProfessionReferences = new System.Collections.Generic.List<ProfessionReferencePartition>();
            // Grouping by WorkerId gathers each worker's references, and Skip(1) keeps the first
            // primary in the order GetAll returned. Example: worker 7 with primary references 3, 9
            // and 12 adds 9 and 12 to the list, while 3 stays primary.
            foreach (var g in disconnectedProfessionReferencePartitionRepository.GetAll().GroupBy(p => p.WorkerId))
            {
                /// Keeping first primary profession reference and disabling all others
                primaryProfessionReferences.AddRange(g.Where(p => p.IsPrimary).Skip(1).ToList());
            }

            disconnectedProfessionReferencePartitionRepository.Update(primaryProfessionReferences.ToArray());
        }
    }
}
