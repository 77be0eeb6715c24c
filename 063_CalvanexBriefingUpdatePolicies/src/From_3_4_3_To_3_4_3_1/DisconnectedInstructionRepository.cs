using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.UpdatePolicies.From_3_4_3_To_3_4_3_1 
{
    public class BriefingPath_3_4_3_To_3_4_3_1
    {
        public int Id { get; set; }
        public string Path { get; set; }
    }

    public class DisconnectedInstractionRepository : BaseDisconnectedEntityRepository<Instruction_3_4_3_To_3_4_3_1>
    {
        public DisconnectedInstractionRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Instruction")
        {
        }
      
        public void Update()
        {
            // Rows that existed before the column was added hold NULL there, and this gives them a
            // value the non-nullable int property can take.
            var queryString = string.Format("UPDATE {0} SET QuestionsCount = 0 WHERE QuestionsCount IS NULL", _table);
            _nativeDbConnection.ExecuteUpdate(queryString);
        }
    }
}
