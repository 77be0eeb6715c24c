using System;

namespace Calvanex.Briefing.Domain.Repositories.Params
{
    public class CustomizableBriefingBriefingReferenceParams
    {
        /// <summary>Идентификатор кастомного брифинга.</summary>
        public int CustomizableBriefingId { get; set; }

        /// <summary>Идентификатор брифинга.</summary>
        public int BriefingId { get; set; }

        /// <summary>Номера месяцев для установки срока актуальности в строгом порядке. Первый месяц - это месяц из кастомного брифинга, второй месяц - это месяц из непосредственно нового брифинга.</summary>
        public Tuple<int, int> Months { get; set; }
    }

    public class CustomizableBriefingInstructionReferenceParams
    {
        /// <summary>Идентификатор кастомного брифинга.</summary>
        public int CustomizableBriefingId { get; set; }

        /// <summary>Идентификатор инструкции.</summary>
        public int InstructionId { get; set; }

        /// <summary>Номера месяцев для установки срока актуальности в строгом порядке. Первый месяц - это месяц из кастомного брифинга, второй месяц - это месяц из новой инструкции.</summary>
        public Tuple<int, int> Months { get; set; }
    }
}
