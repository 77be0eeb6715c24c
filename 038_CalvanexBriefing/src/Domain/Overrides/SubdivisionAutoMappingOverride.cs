using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Overrides
{
    /// <summary>
    /// Переопределение конфигуратора для класса Calvanex.Briefing.Domain.Entities.Subdivision
    /// </summary>
    public class SubdivisionAutoMappingOverride : IAutoMappingOverride<Subdivision>
    {
        /// <summary>
        /// Переопределить параметры создания таблицы для класса Calvanex.Briefing.Domain.Entities.Subdivision
        /// </summary>
        public void Override(AutoMapping<Subdivision> mapping)
        {
            mapping.Map(e => e.Name).Unique();

            // Порядок в структуре подразделений
            mapping.Map(e => e.OrderInSubdivisionsStructure)
                .Not.Nullable()
                .Default("0");

            // Программные пользователи подразделения
            mapping.HasManyToMany(m => m.SystemUsers)
                .Cascade.None();

            // Терминалы входящие в подразделение
            mapping.HasManyToMany(e => e.Terminals)
                .Cascade.None();

            // Список инструкторов работающих с подразделением
            mapping.HasManyToMany(e => e.Instructors)
                .Cascade.None();

            // Список профессий призванных для обучения в подразделении
            mapping.HasManyToMany(e => e.Professions)
                .Cascade.None()
                .AsSet();

            // Список объявлений для показа в подразделении
            mapping.HasManyToMany(e => e.Adverts)
                .Table("Advert___Subdivision")
                .Cascade.None()
                .AsSet();
        }
    }
}
