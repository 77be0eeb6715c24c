/*
 * Maps the KVPartition entity onto the setting table, the key-value store that the repositories
 * here read by string key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Dal.Ef.CalvanexDb.EntityConfigurations
{
    /// <summary>
    /// Конфигурация EF-объекта "Разделы таблицы ключ-значение"
    /// </summary>
    class KVPartitionConfiguration : IEntityTypeConfiguration<KVPartition>
    {
        /// <summary>
        /// Конфигурационный метод 
        /// </summary>
        public void Configure(EntityTypeBuilder<KVPartition> builder)
        {
            builder.ToTable("setting");
            builder.Property(e => e.Id).HasColumnName("id");
            builder.Property(e => e.Value).HasColumnName("value");
            builder.Property(e => e.Type).HasColumnName("type");
            // CreatedBy and LastUpdated have no column mapping, so EF neither selects nor writes
            // them and does not set them on loaded rows.
            builder.Ignore(e => e.CreatedBy);
            builder.Ignore(e => e.LastUpdated);
        }
    }
}
