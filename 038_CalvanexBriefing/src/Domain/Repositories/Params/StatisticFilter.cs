using System;
using System.Collections.Generic;

namespace Calvanex.Briefing.Domain.Repositories.Params
{
    public class StatisticFilter
    {
        /// <summary>Начало периода.</summary>
        public DateTime Start { get; set; }

        /// <summary>Конец периода.</summary>
        public DateTime End { get; set; }

        /// <summary>Идентификаторы системных подразделений.</summary>
        public int[] Subdivisions { get; set; }

        /// <summary>Идентификаторы профессий.</summary>
        public int[] Professions { get; set; }

        /// <summary>Идентификатор работника.</summary>
        public int WorkerId { get; set; }

        /// <summary>Показывать только неверные ответы.</summary>
        public bool OnlyWrongAnswered { get; set; }

        /// <summary>ФИО работников.</summary>
        public string[] FullNames { get; set; }

        /// <summary>Показывать предсменные брифинги.</summary>
        public bool ShowPreshiftBriefings { get; set; }

        /// <summary>Показывать документы на рабочем месте.</summary>
        public bool ShowWorkplaceBriefings { get; set; }

        /// <summary>Идентификаторы смен.</summary>
        public int[] WorkShifts { get; set; }

        /// <summary>Максимальное количество записей.</summary>
        public int Limit { get; set; }
    }

    public class StatisticQuestionFilter : StatisticFilter
    {
        /// <summary>Добавлять ли сортировку по тексту вопроса.</summary>
        public bool AddOrderByQuestionText { get; set; }

        // Свойство из-за закрытия вопросов неактуальных инструкций, которые привязаны к тестам

        /// <summary>Добавлять ли вопросы из несгруппированных наборов инструкций с тестами.</summary>
        public bool IncludeUnscheduledInstructionSetWithTest { get; set; }

        /// <summary>Идентификаторы завершенных брифингов.</summary>
        public IEnumerable<int> BriefingIds { get; set; }
    }
}
