using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Repositories.Params
{
    public class BriefingTestResultParams 
    {
        /// <summary>
        /// Фильтр для получения связанных сущностей.
        /// </summary>
        public BriefingTestResultFilter Filter { get; set; }

        /// <summary>
        /// Входы в систему.
        /// </summary>
        public Dictionary<int, LoginResult> LoginResultsById { get; set; }

        /// <summary>
        /// Работники.
        /// </summary>
        public Dictionary<int, Worker> WorkersById { get; set; }

        /// <summary>
        /// Брифинги.
        /// </summary>
        public Dictionary<int, Calvanex.Briefing.Domain.Entities.Briefing> BriefingsById { get; set; }
    }
}
