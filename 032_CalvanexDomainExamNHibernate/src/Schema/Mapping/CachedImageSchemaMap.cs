/*
 * Maps cached images to CachedImages, storing raw data, MIME type, length and hash, all of them
 * required.
 */
using FluentNHibernate.Mapping;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    /// <summary>
    /// Данные о значке курса или профиля
    /// </summary>
    public class CachedImageSchemaMap : ClassMap<CachedImageSchema>
    {
        public CachedImageSchemaMap()
        {
            Table("CachedImages");

            Id(i => i.Id).GeneratedBy.Identity();

            Map(i => i.Data).Not.Nullable();
            // Both columns share one UniqueKey name, so together they form one composite unique
            // constraint. A second image with length 512 and an equal hash is rejected, but the
            // same hash with length 600 is accepted.
            Map(i => i.Length).Not.Nullable().UniqueKey("UniqueIndex_CachedImages_LengthAndHash");
            Map(i => i.Hash).Not.Nullable().UniqueKey("UniqueIndex_CachedImages_LengthAndHash");
            Map(i => i.Mime).Not.Nullable();
        }
    }
}
