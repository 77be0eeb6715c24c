/*
 * Carries one configuration setting row: its Id as Key, plus text Value and Type.
 */
using System;


namespace Calvanex.Briefing.UpdatePolicies.From_3_2_0_To_3_2_3
{
    public class KVPartition
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string Type { get; set; }
    }
}
