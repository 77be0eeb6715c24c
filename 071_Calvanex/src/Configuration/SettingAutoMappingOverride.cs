using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;

namespace Calvanex.Configuration
{
  /// <summary>
  /// A setting row is keyed by its config key ("briefing/briefing-port"), which Config assigns:
  /// the id is not generated.
  /// </summary>
  public class SettingAutoMappingOverride : IAutoMappingOverride<Setting>
  {
    public void Override(AutoMapping<Setting> mapping)
    {
      mapping.Id(s => s.Id).GeneratedBy.Assigned();
    }
  }
}
