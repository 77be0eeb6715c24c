using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Overrides
{
    /// <summary>
    /// Переопределение конфигуратора для класса BriefingInstructionSet.
    /// </summary>
    public class BriefingInstructionSetAutoMappingOverride : IAutoMappingOverride<BriefingInstructionSet>
    {
        /// <summary>
        /// Переопределить параметры создания таблицы для класса BriefingInstructionSet.
        /// </summary>
        public void Override(AutoMapping<BriefingInstructionSet> mapping)
        {
            // список инструкций, необходимых для прохождения обучения.
            mapping.HasManyToMany(i => i.Instructions).AsSet();

            // брифинг, который входит в печать
            mapping.References(i => i.Briefing);
        }
    }
}
