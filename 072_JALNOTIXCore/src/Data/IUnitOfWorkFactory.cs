using System.Data;

namespace JALNOTIX.Core.Data
{
    // Создает "табличку", которая может: "все откатить назад" ИЛИ "сохранить внесенные изменения"
    public interface IUnitOfWorkFactory
    {
        IUnitOfWork Create(IsolationLevel isolationLevel);

        /// <summary>
        /// The overload without a level leaves isolation to the implementation default.
        /// </summary>
        IUnitOfWork Create();
    }
}
