using Calvanex.Configuration;
using Calvanex.Domain.LearningCenter;
using JALNOTIX.Core;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing
{
    public static class BriefingApplication
    {
        public static int DefaultBriefingPeriod { get; private set; }

        /// <summary>
        /// Количество дней, которые будут добавлены к дате предоставления доступа для получения возможности
        /// пройти инструктаж.
        /// </summary>
        public static int DaysBeforeBriefingAllowed { get; set; }

        /// <summary>
        /// Количество дней по умолчанию, через которое будет разрешён доступ для инструктажа.
        /// </summary>
        public static int DefaultDaysBeforeBriefingAllowed { get; set; }

        /// <summary>
        /// Признак того, что в системе включен неограниченный доступ к материалам.
        /// </summary>
        public static bool UnlimitedAccess { get; set; }

        #region Static Constructor

        static BriefingApplication()
        {
            var sessionManagerProvider = (ISessionManagerProvider)PContext.ExecutingModule.Database;
            var config = Config.Get<CalvanexConfiguration>(sessionManagerProvider.GetSessionManager());

            DefaultBriefingPeriod = DefaultBriefingApplication.DefaultBriefingPeriod;

            DaysBeforeBriefingAllowed = config.ExamEarlyAccessInDays;
            DefaultDaysBeforeBriefingAllowed = 14;
            UnlimitedAccess = config.UnlimitedAccess;
        }

        #endregion
    }
}
