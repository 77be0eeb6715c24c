using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Overrides
{
    /// <summary>
    /// Переопределение конфигуратора для класса Instruction.
    /// </summary>
    public class InstructionAutoMappingOverride : IAutoMappingOverride<Instruction>
    {
        /// <summary>
        /// Переопределить параметры создания таблицы для класса Instruction.
        /// </summary>
        public void Override(AutoMapping<Instruction> mapping)
        {
            // список профессий
            mapping.HasManyToMany(i => i.Professions).AsSet();

            // не маппировать поле с папкой в файловой системе
            mapping.IgnoreProperty(i => i.MaterialDirectory);

            // не маппировать поле со списком файлов инструкции и информацией о них
            mapping.IgnoreProperty(i => i.MaterialInfo);

            // не маппировать поле с информацией о файлах дополнительных материалов
            mapping.IgnoreProperty(i => i.MaterialAdditionalInfo);

            // не маппировать поле со списком страниц
            mapping.IgnoreProperty(i => i.Items);

            // не маппировать поле с названием файла
            mapping.IgnoreProperty(i => i.FileName);

            // не маппировать поле со списком вопросов
            mapping.IgnoreProperty(i => i.Questions);
        }
    }
}
