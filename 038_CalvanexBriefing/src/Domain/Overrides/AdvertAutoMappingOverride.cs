using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Overrides
{
    /// <summary>
    /// Переопределение конфигуратора для класса Advert.
    /// </summary>
    public class AdvertAutoMappingOverride : IAutoMappingOverride<Advert>
    {
        /// <summary>
        /// Переопределить параметры создания таблицы для класса Advert.
        /// </summary>
        public void Override(AutoMapping<Advert> mapping)
        {
            // список результатов прохождения объявлений
            // связь один ко многим для модели Advert.Results и объекта AdvertResult.
            mapping.HasMany(e => e.Results);

            // не маппировать поле с папкой в файловой системе, где лежат файлы с нарушениями
            mapping.IgnoreProperty(e => e.IncidentDirectory);

            // не маппировать поле со списком файлов нарушения и информацией о них
            mapping.IgnoreProperty(e => e.IncidentInfo);

            // не маппировать поле со списком страниц
            mapping.IgnoreProperty(e => e.Pages);

            // не маппировать поле с названием файла с видео
            mapping.IgnoreProperty(e => e.FileName);

            // отображать всем работникам
            mapping
                .Map(e => e.ForAllWolkers)
                .Not.Nullable()
                .Default("false");

            // Список подразделений, которым необходимо показать сообщение
            // Связь «многие ко многим».
            // таблица на основе связываемых объектов «Advert___Subdivision»
            // каскадное удаление не требуется
            mapping.HasManyToMany(e => e.Subdivisions)
                .Table("Advert___Subdivision")
                .Cascade.None()
                .AsSet();
        }
    }
}
