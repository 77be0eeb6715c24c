/*
 * Looks up a setting value by key in rows already loaded, giving "" when no row has that key or
 * its value is null.
 */
using Calvanex.Exam.Domain.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Exam.Dal.Ef.CalvanexDb
{
    public static class KVPartitionsExtensions
    {
        public static string GetValueOrDefault(this ICollection<KVPartition> partitions, string id)
        {
            return partitions.FirstOrDefault(e => e.Id == id)?.Value ?? "";
        }
    }
}
