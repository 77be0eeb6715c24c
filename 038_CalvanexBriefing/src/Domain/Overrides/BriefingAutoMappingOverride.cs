using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Overrides
{
    /// <summary>
    /// Переопределение конфигуратора для класса Briefing.
    /// </summary>
    public class BriefingAutoMappingOverride : IAutoMappingOverride<Entities.Briefing>
    {
        /// <summary>
        /// Переопределить параметры создания таблицы для класса Briefing.
        /// </summary>
        public void Override(AutoMapping<Entities.Briefing> mapping)
        {
            // список профессий
            mapping.HasManyToMany(i => i.Professions)
                .Cascade.None()
                .Inverse();

            // не маппировать поле с папкой в файловой системе
            mapping.IgnoreProperty(i => i.MaterialDirectory);

            // не маппировать поле со списком файлов брифинга и информацией о них
            mapping.IgnoreProperty(i => i.MaterialInfo);

            // не маппировать поле со списком страниц
            mapping.IgnoreProperty(i => i.Items);

            // не маппировать поле с названием файла
            mapping.IgnoreProperty(i => i.FileName);

            // не маппировать поле со списком вопросов
            mapping.IgnoreProperty(i => i.Questions);

            // не маппировать поле со списком тем
            mapping.IgnoreProperty(i => i.Themes);

            // список инструкций, прилагаемых к кастомному брифингу
            mapping.HasManyToMany(i => i.AttachedInstructions)
                .Table("CustomizableBriefing___Instruction")
                .AsSet()
                .ParentKeyColumn("CustomizableBriefingId");

            // список брифингов, прилагаемых к кастомному брифингу
            mapping.HasManyToMany(i => i.AttachedBriefings)
                .Table("CustomizableBriefing___Briefing")
                .AsSet()
                .ParentKeyColumn("CustomizableBriefingId");
        }
    }
}
