/*
 * Plain row shape of the instruction table in this step, with QuestionsCount as a non-nullable
 * int.
 */
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.UpdatePolicies.From_3_4_3_To_3_4_3_1 
{
    public class Instruction_3_4_3_To_3_4_3_1
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Path { get; set; }
        public int QuestionsCount { get; set; }
    }
}
