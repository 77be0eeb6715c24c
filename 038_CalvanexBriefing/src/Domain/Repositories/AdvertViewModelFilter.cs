using System;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class AdvertViewModelFilter
    {
        /// <summary>
        /// Фильтр по подразделению.
        /// </summary>
        public int? SubdivisionId { get; set; }
        /// <summary>
        /// Конец.
        /// </summary>
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Тип обьявления.
        /// </summary>
        public AdvertType? AdvertType { get; set; }
    } // class
} // namespace
