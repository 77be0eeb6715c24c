using System;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Entities
{
    /// <summary>
    /// Общий интерфейс для результатов. Результаты могу быть как для пройденных инструктажей, так и смазанных проверок ознакомления с материалами
    /// </summary>
    public interface IResult : IWorkerContainingEntity
    {
        /// <summary>
        /// Доказательство прохождения материала работником
        /// </summary>
        string Evidence { get; set; }

        /// <summary>
        /// Реальная дата окончания инструктажа. Важно, что время пишется если инструктаж пройден или "допущен к работе"
        /// </summary>
        DateTime ActualDate { get; set; }
    }
}
