/*
 * Three parameter holders for worker queries, made only of public auto-properties with no logic,
 * validation or defaults, so each caller fills just the fields its query reads.
 */
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;

namespace Calvanex.Briefing.Domain.Repositories.Params
{
    /// <summary>
    /// Nothing keeps SubdivisionIds in step with the keys of SubdivisionsById, so the caller must
    /// keep them consistent.
    /// </summary>
    public class WorkerParams
    {
        /// <summary>Идентификаторы подразделений.</summary>
        public int[] SubdivisionIds { get; set; }

        /// <summary>Подразделения работников.</summary>
        public Dictionary<int, Subdivision> SubdivisionsById { get; set; }

        /// <summary>Привязки профессий к работникам.</summary>
        public Dictionary<int, List<ProfessionReference>> ProfessionReferencesByWorkerId { get; set; }
    }

    /// <summary>
    /// BriefingType is an array, so one instance can carry several briefing types at once.
    /// </summary>
    public class WorkerProfessionParams
    {
        /// <summary>Идентификаторы профессий.</summary>
        public int[] Ids { get; set; }

        /// <summary>Типы брифинга.</summary>
        public BriefingType[] BriefingType { get; set; }
    }

    /// <summary>
    /// ActualDate is a non-nullable DateTime, so an unset value reads as DateTime.MinValue, not
    /// null.
    /// </summary>
    public class BriefingWorkerParams
    {
        /// <summary>Причина отказа.</summary>
        public string Cause { get; set; }

        /// <summary>Фактическая дата.</summary>
        public System.DateTime ActualDate { get; set; }

        /// <summary>Первичный ввод.</summary>
        public bool IsPrimary { get; set; }
    }
}
