/*
 * Row shape for the setting table: the setting id and its raw string value.
 */
namespace Calvanex.UpdatePolicies._5_3_6_to_5_3_9
{
  public class BriefingIntroSetting
  {
    public string Id { get; set; }
    public string Value { get; set; }
  }
}
