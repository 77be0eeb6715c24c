using Calvanex.Briefing.Domain.Views;
using JALNOTIX.Core.Data.Specifications;
using System;
using System.Linq.Expressions;

namespace Calvanex.Briefing
{
    /// <summary>
    /// Спецификация поиска не просроченных объектов на указанную дату
    /// </summary>
    public class PeriodicIsLaterThanSpecificationn<T> : Specification<T> where T : class, IPeriodic
    {
        private DateTime _today;
        private DateTime _todaySoft;

        /// <summary>
        /// Спецификация поиска не просроченных объектов на указанную дату
        /// </summary>
        /// <param name="todaySoft">Сегодняшний день с дельтой</param>
        /// <param name="today">Сегодняшний день</param>
        public PeriodicIsLaterThanSpecificationn(DateTime todaySoft, DateTime today)
        {
            _todaySoft = todaySoft;
            _today = today;
        }

        /// <summary>
        /// Сегодняшний день
        /// </summary>
        protected virtual DateTime Today
        {
            get { return _today; }
        }

        /// <summary>
        /// Сегодняшний день с дельтой
        /// </summary>
        protected virtual DateTime TodaySoft
        {
            get { return _todaySoft; }
        }

        protected override Expression<Func<T, bool>> Condition
        {
            get
            {
                var today = this.Today;
                var todaySoft = this.TodaySoft;

                return (b => b.NextDate == null && (!b.IsPassed || b.LastPassed.Value >= today) || b.NextDate != null && b.NextDate.Value >= todaySoft);
            }
        }
    }
}
