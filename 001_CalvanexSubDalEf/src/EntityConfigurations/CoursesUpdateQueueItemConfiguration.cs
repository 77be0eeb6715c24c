/*
 * Maps the queue item entity to the CoursesUpdateQueueItems table for Entity Framework Core. Its
 * Response is stored as a JSON string through Newtonsoft.Json, and Seq gets an index.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Newtonsoft.Json;
using DomainEntities = Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Dal.Ef.EntityConfigurations;

internal class CoursesUpdateQueueItemConfiguration :
    IEntityTypeConfiguration<DomainEntities.CoursesUpdateQueueItem>
{
    /// <summary>
    /// The value comparer works on the serialized JSON text. Two responses are equal when their
    /// JSON strings match, and the hash is the hash of that string. The snapshot is a deep copy
    /// made by a serialize-then-deserialize round trip. Because of this, change tracking sees edits
    /// made inside an existing Response object, not only a replaced reference.
    /// </summary>
    public void Configure(EntityTypeBuilder<DomainEntities.CoursesUpdateQueueItem> builder)
    {
        builder.ToTable("CoursesUpdateQueueItems");
        // The server's answer is kept whole, as JSON text.
        builder.Property(e => e.Response)
            .HasConversion(
                v => JsonConvert.SerializeObject(v),
                v => JsonConvert.DeserializeObject<DomainEntities.CourseDownloadRequestResponse>(v),
                new ValueComparer<DomainEntities.CourseDownloadRequestResponse>(
                    (a, b) => JsonConvert.SerializeObject(a) == JsonConvert.SerializeObject(b),
                    v => JsonConvert.SerializeObject(v).GetHashCode(),
                    v => JsonConvert.DeserializeObject<DomainEntities.CourseDownloadRequestResponse>(JsonConvert.SerializeObject(v))));
        // The index is not unique, so this configuration allows duplicate Seq values.
        builder.HasIndex(e => e.Seq);
    }
}
