using System.Collections.Generic;

namespace Calvanex.Briefing.Domain.Repositories.Params
{
    public class ProfessionBriefingReferenceParams
    {
        /// <summary>Идентификатор профессии.</summary>
        public int ProfessionId { get; set; }

        /// <summary>Идентификатор брифинга.</summary>
        public int BriefingId { get; set; }

        /// <summary>Тип отношения между профессией и брифингом.</summary>
        public RelationType RelationType { get; set; }

        /// <summary>Идентификаторы профессий.</summary>
        public IEnumerable<int> ProfessionIds { get; set; }

        /// <summary>Показывать только активные брифинги.</summary>
        public bool OnlyActive { get; set; }
    }
}
