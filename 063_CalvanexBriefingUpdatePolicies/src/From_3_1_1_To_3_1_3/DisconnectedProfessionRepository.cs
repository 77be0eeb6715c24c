/*
 * Reads professions the same way as the generic named-entity reader, but its query adds WHERE
 * IsActive = 1, so inactive professions are neither returned nor renamed.
 */
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.UpdatePolicies.From_3_1_1_To_3_1_3
{
    internal class DisconnectedProfessionRepository : DisconnectedNamedEntityRepository
    {
        public DisconnectedProfessionRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession")
        {
        }

        protected override string GetSelectAllSql()
        {
            return string.Format("SELECT (Id || '{0}' || ifnull(Name, 'empty') || '{0}' || (Name IS NULL)) AS Value FROM {1} WHERE IsActive = 1;", "#*#", _table);
        }
    }
}
