using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Calvanex.Domain.Exam.ProfileResults
{
    /// <summary>
    /// Данные о сданных и не сданных профилях
    /// </summary>
    public class ProfilesResultInfo
    {
        /// <summary>
        /// These three collections are created here and have private setters, so callers fill them
        /// in place and never get null. ProfilesExamEarlyAccess is not created here and stays null
        /// until it is assigned.
        /// </summary>
        public ProfilesResultInfo()
        {
            DoneProfileIdsWithFinishTime = new Dictionary<int, DateTime>();
            FailedProfileIds = new Collection<int>();
            AssociatedProfilesIds = new Dictionary<int, ICollection<int>>();
        }

        /// <summary>
        /// Время начала сдачи профилей
        /// </summary>
        public IDictionary<Tuple<int, int>, DateTime> ProfilesExamEarlyAccess { get; set; }

        /// <summary>
        /// Ид профилей, которые сданы и время их окончания
        /// </summary>
        public IDictionary<int, DateTime> DoneProfileIdsWithFinishTime { get; private set; }

        /// <summary>
        /// Ид профилей, которые провалены
        /// </summary>
        public ICollection<int> FailedProfileIds { get; private set; }

        /// <summary>
        /// ИД профилей, в рамках которых была сдана проверка знаний (ИД профиля, список ассоциированных курсов)
        /// </summary>
        public IDictionary<int, ICollection<int>> AssociatedProfilesIds { get; private set; }
    }
}
