/*
 * Reads the legacy briefing-intro flags from the setting table through a native connection. GetAll
 * ignores its params and selects only the four is-...-required ids. A flag with no row is simply
 * absent from the result, and no other settings appear.
 */
using JALNOTIX.Core.Data;
using System.Collections.Generic;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.UpdatePolicies._5_3_6_to_5_3_9
{
  public class DisconnectedBriefingIntroSettingsRepository : BaseDisconnectedEntityRepository<BriefingIntroSetting>, IReadOnlyDisconnectedEntityRepository<BriefingIntroSetting>
  {
    public DisconnectedBriefingIntroSettingsRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "setting")
    {

    }
    public ICollection<BriefingIntroSetting> GetAll(params object[] @params)
    {
      string sql =
        $@"
SELECT Id, Value
FROM {_table}
WHERE Id IN (
    'calvanex/briefing-intro/is-company-name-required', 
    'calvanex/briefing-intro/is-subdivision-name-required',
    'calvanex/briefing-intro/is-appointment-name-required',
    'calvanex/briefing-intro/is-number-required'
)";
      return _nativeDbConnection.GetList<BriefingIntroSetting>(sql);
    }
  }
}
