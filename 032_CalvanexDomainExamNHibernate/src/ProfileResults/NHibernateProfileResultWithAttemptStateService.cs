using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Linq;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;
using Calvanex.Domain.LearningCenter.Views;
using Calvanex.Domain.Exam.NHibernate.Catalogue;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;

namespace Calvanex.Domain.Exam.NHibernate.ProfileResults
{
    /// <summary>
    /// Сервис результатов профилей, завершающий профили по завершённой попытке аттестации;
    /// учитываются только профили, содержащие материал этой попытки
    /// </summary>
    public class NHibernateProfileResultWithAttemptStateService : NHibernateProfileResultService, IPfofileFinishByAttemptService
    {
        /// <summary>
        /// Set by FinishProfilesOnAttemptFinish and read by GetFinishedCoursesByProfile, so it must
        /// hold the current attempt before any profile selection runs.
        /// </summary>
        private Guid _attemptId;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="repoFactory"></param>
        /// <param name="uowFactory"></param>
        /// <param name="facadeRepository"></param>
        /// <param name="courseRepository"></param>
        /// <param name="profileShiftingService"></param>
        /// <param name="flattenedProfileResultRepository"></param>
        /// <param name="preparationAdditionalEventResultActualizer"></param>
        /// <param name="appointmentGroupRepository"></param>
        /// <param name="protocolsStore"></param>
        /// <param name="profileCourseRepository"></param>
        /// <param name="nativeDbConnection">Доступ к БД в обход репозитория</param>
        /// <param name="actualMaterialForEventsService">используется для определение актуальных материалов в процесе завершения профилей</param>
        /// <param name="nodeData">Настройки ноды; мы используем её для доступа к ндастройкам дней продления профиля
        /// при пользовательской ручной аттестации</param>
        public NHibernateProfileResultWithAttemptStateService(IRepositoryFactory repoFactory, IUnitOfWorkFactory uowFactory,
            Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository, ICourseRepository courseRepository, 
            IProfileShiftingService profileShiftingService, 
            LearningCenter.Views.IFlattenedProfileResultRepository flattenedProfileResultRepository, 
            IPreparationAdditionalEventResultActualizer preparationAdditionalEventResultActualizer,
            IReadOnlyDisconnectedEntityRepositoryWithParams<AppoinmentGroup, AppoinmentGroupFilter> appointmentGroupRepository, IProtocolsStore protocolsStore, JALNOTIX.Core.Data.IRepository<ProfileCourse, int> profileCourseRepository, INativeDbConnection nativeDbConnection, IActualMaterialForEventsService actualMaterialForEventsService, NodeData nodeData)
            : base (repoFactory, uowFactory, facadeRepository, 
                courseRepository, profileShiftingService, flattenedProfileResultRepository, 
                preparationAdditionalEventResultActualizer, appointmentGroupRepository, 
                protocolsStore, profileCourseRepository, nativeDbConnection, actualMaterialForEventsService, nodeData)
        {
        }

        /// <summary>
        /// Запоминает попытку, по которой завершаются профили
        /// </summary>
        /// <param name="employeeId"></param>
        /// <param name="attemptId"></param>
        /// <returns></returns>
        public override ProfilesResultInfo FinishProfilesOnAttemptFinish(Guid employeeId, Guid attemptId)
        {
            // Assigned before the base call so that any call to GetFinishedCoursesByProfile made
            // during it filters by this attempt.
            _attemptId = attemptId;
            return base.FinishProfilesOnAttemptFinish(employeeId, attemptId);
        }

        /// <summary>
        /// Не нужно ничего перегружать, т.к. логика проверна по режиму "Аттестация на оставшиеся сегодня профили"
        /// Переопределение - лишь вариант работы с записями представления LearningCenter.Views.FinishedCoursesByProfile
        /// для разных типов отношений сессий к профилям
        /// </summary>
        /// <param name="employeeId"></param>
        /// <param name="days"></param>
        /// <returns></returns>
        protected override IDictionary<int, List<LearningCenter.Views.FinishedCoursesByProfile>> GetFinishedCoursesByProfile(Guid employeeId, int days)
        {
            // The attempt must exist and have a finish time. If it does not exist, attempt is null
            // and the query below throws; if FinishTime is empty, .Value throws.
            var attempt = _repoFactory.CreateFor<ExamAttemptSchema, Guid>()
                .Where(x => x.Id == _attemptId)
                .Select(x => new { FinishTime = x.FinishTime, UniqueId = x.TestMapped.UniqueId })
                .FirstOrDefault();
            // The window includes the finish day itself. For example, days = 3 gives period 2, so
            // an attempt finished on the 10th takes courses finished from the 8th at 00:00.
            double period = days - 1;
            return _repoFactory.CreateFor<LearningCenter.Views.FinishedCoursesByProfile, string>()
                .Where(e => e.ConcreteEmployeeId == employeeId && e.FinishTime >= attempt.FinishTime.Value.AddDays(-period).Date)
                .AsEnumerable()
                .GroupBy(e => new { e.ProfileId, e.MaterialUniqueId })
                .Select(e => e.Aggregate((LearningCenter.Views.FinishedCoursesByProfile)null, (max, o) => max != null ? max.FinishTime > o.FinishTime ? max : o : o))
                .GroupBy(e => e.ProfileId)
                .ToDictionary(e => e.Key, e => {
                    // The second window is anchored at this profile's own latest finish, not at
                    // the attempt. With period 2 and a latest finish on the 9th, only rows from
                    // the 7th are kept, and rows before the attempt window are already gone.
                    var timeRange = e.Max(a => a.FinishTime).AddDays(-period).Date;
                    return e.Where(x => x.FinishTime >= timeRange).ToList();
                })
                .Where(x => x.Value.Any(c => c.MaterialUniqueId == attempt.UniqueId))
                .ToDictionary(k => k.Key, v => v.Value);
        }

        /// <summary>
        /// Переопределение, чтобы логика мержа результата профиля учитывала 'сегодняшний' срок доступа
        /// </summary>
        /// <param name="profilesResultInfo"></param>
        /// <param name="profileId"></param>
        /// <returns></returns>
        protected override DateTime GetFinishDateTime(ProfilesResultInfo profilesResultInfo, int profileId)
        {
            // Throws KeyNotFoundException for a profile that is not among the done profiles, so
            // callers may ask only about done profiles.
            return profilesResultInfo.DoneProfileIdsWithFinishTime[profileId];
        }
    }
}
