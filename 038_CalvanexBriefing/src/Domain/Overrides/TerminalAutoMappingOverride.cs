using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Overrides
{
    /// <summary>
    /// Переопределение конфигуратора для класса Calvanex.Briefing.Domain.Entities.Terminal
    /// </summary>
    public class TerminalAutoMappingOverride : IAutoMappingOverride<Terminal>
    {
        /// <summary>
        /// Переопределить параметры создания таблицы для класса Calvanex.Briefing.Domain.Entities.Terminal
        /// </summary>
        public void Override(AutoMapping<Terminal> mapping)
        {
            // Название
            mapping.Map(e => e.Name).Unique();

            // Подразделения в которых доступен терминал
            mapping.HasManyToMany(e => e.Subdivisions)
                .Cascade.None();         
        }
    }
}
