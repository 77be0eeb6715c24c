using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <summary>
    /// Предоставляет интерфейс хранимого в PostgreSQL механизма, устойчивого к следующим обращениям: 
    /// удаление записей сущности Instruction_Profession (приписка инструкции к профессии).
    /// </summary>
    public class DisconnectedInstructionProfessionRepositoryWithRemove : BaseDisconnectedEntityRepository<InstructionProfession>, IDisconnectedEntityRepositoryWithRemove<InstructionProfession>
    {
        /// <summary>
        /// Взаимодействует с нативным соединением с БД <paramref name="nativeDbConnection"/>.
        /// Работает на основе хранимой в БД таблицы с именем "Instruction___Profession".
        /// </summary>
        /// <param name="nativeDbConnection">Нативное соединение с БД.</param>
        public DisconnectedInstructionProfessionRepositoryWithRemove(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "Instruction___Profession") { }
        /// <summary>Удаляет всю приписку инструкции с профессией.</summary>
        /// <param name="entities">Приписки инструкций к профессиям.</param>
        public void Remove(params InstructionProfession[] entities)
        {
            ExecuteWithBatch(entities, e => $"DELETE FROM {_table} WHERE ProfessionId = {e.ProfessionId}");
        }
    }
}
