using JALNOTIX.Core.Data;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Views;
using Calvanex.Domain.Exam.NHibernate.Catalogue;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using JALNOTIX.Core;

namespace Calvanex.Domain.Exam.NHibernate.ProfileResults
{
    /// <summary>
    /// Фабрика "завершателя" профилей
    /// </summary>
    public static class ProfileFinishByAttemptServiceFactory
    {
        /// <summary>
        /// Типа IoC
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
        /// <param name="nativeDbConnection"></param>
        /// <param name="actualMaterialForEventsService">Определятор актуальных материалов</param>
        /// <param name="nodeData">Настройки ноды; мы используем её для доступа к ндастройкам дней продления профиля
        /// при пользовательской ручной аттестации</param>
        /// <returns></returns>
        public static IPfofileFinishByAttemptService Make(IRepositoryFactory repoFactory, IUnitOfWorkFactory uowFactory,
            Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository, ICourseRepository courseRepository, 
            IProfileShiftingService profileShiftingService, 
            LearningCenter.Views.IFlattenedProfileResultRepository flattenedProfileResultRepository, 
            IPreparationAdditionalEventResultActualizer preparationAdditionalEventResultActualizer,
            IReadOnlyDisconnectedEntityRepositoryWithParams<AppoinmentGroup, AppoinmentGroupFilter> appointmentGroupRepository, 
            IProtocolsStore protocolsStore, IRepository<ProfileCourse, int> profileCourseRepository, INativeDbConnection nativeDbConnection,
            IActualMaterialForEventsService actualMaterialForEventsService, NodeData nodeData)
        {
            // Each call builds a new instance, so the attempt id remembered by one instance is
            // never seen by a service obtained from another Make call. Every dependency is passed
            // to the constructor unchanged and in the same order the base service expects. Callers
            // get this attempt-aware service only through the interface, so the filter that keeps
            // just the profiles containing the attempt's course applies to every profile finish
            // started from an attempt.
            return new NHibernateProfileResultWithAttemptStateService(repoFactory, uowFactory, 
                facadeRepository, courseRepository, profileShiftingService, 
                flattenedProfileResultRepository, preparationAdditionalEventResultActualizer, appointmentGroupRepository, 
                protocolsStore, profileCourseRepository, nativeDbConnection, actualMaterialForEventsService, nodeData);
        }
    }
}
