/*
 * Handles a DeleteCourseEvent in two stages. First it disposes the course's material facade and
 * removes it from the material repository cache by file name. Then, inside a unit of work, it
 * looks for the event's material id among the ids returned by GetAllAvailableMaterialsIds. If the
 * id is absent, it removes the material's ProfileCourse links, clears profile final-test
 * references to it, and empties the profile lists of final-testing events prepared from it. The
 * unit of work is committed whether or not this cleanup ran.
 */
using System;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Events;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.Catalogue;
using Calvanex.Courses;
using System.IO;
using Calvanex.Core;

namespace Calvanex.Domain.Exam.NHibernate.Services
{
    public class LogicalDeletationCourseService : ILogicalCourseDeletationService
    {
        readonly JALNOTIX.Core.Data.IRepository<ProfileCourse, int> _profileCourse;
        readonly JALNOTIX.Core.Data.IRepository<Profile, int> _profilesRepository;
        private readonly JALNOTIX.Core.Data.IRepository<AdditionalEvent, int> _additionalEventRepo;
        private readonly JALNOTIX.Core.Data.IUnitOfWorkFactory _uowFactory;
        private readonly Calvanex.Core.IMaterialRepository<ICourseFacade> _materialRepository;
        private readonly ICourseRepository _courseRepository;

        public LogicalDeletationCourseService(Calvanex.Core.IMaterialRepository<ICourseFacade> materialRepository,IRepository<ProfileCourse, int> profileCourse, IRepository<Profile,int> profilesRepository, IRepository<AdditionalEvent, int> additionalEventRepo, IUnitOfWorkFactory uowFactory, ICourseRepository courseRepository)
        {
            this._materialRepository = materialRepository;
            this._profileCourse = profileCourse;
            this._additionalEventRepo = additionalEventRepo;
            this._profilesRepository = profilesRepository;
            this._uowFactory = uowFactory;
            this._courseRepository = courseRepository;
        }
        public void Delete(DeleteCourseEvent @event)
        {

            // Runs before and outside the unit of work, so the cache entry is dropped even if the
            // database work later fails.
            DisposeAndDeleteMaterialFacade(@event.FileName);


            using (var uow = this._uowFactory.Create())
            {
                var branchId = PContext.ExecutingModule.Context.NodeData.Id;
                var deletedMaterialIds = this._courseRepository.GetAllAvailableMaterialsIds();
                // When the id is still among the returned ids, nothing is changed and the commit
                // below has no edits from this method.
                bool found = deletedMaterialIds.Any(e => e == @event.MaterialId);
                if (!found)
                {
                    var profileCourses = this._profileCourse.Where(x => x.MaterialId == @event.MaterialId).ToList();
                    foreach (var profileCourse in profileCourses)
                    {
                        // The link is removed from its profile's collection and its back-reference
                        // is nulled before deleting it by id, so the in-memory profile does not
                        // keep a link to a deleted row.
                        profileCourse.Profile.Courses.Remove(profileCourse);
                        profileCourse.Profile = null;
                        this._profileCourse.DeleteById(profileCourse.Id);
                    }
                    // The profiles themselves remain; only their final test reference to this
                    // material is cleared.
                    var profiles = this._profilesRepository.Where(p => p.FinalTestId == @event.MaterialId).ToList();
                    foreach (var profile in profiles)
                    {
                        profile.FinalTestId = null;
                    }
                    // The Type filter is part of the repository query. After AsEnumerable, the
                    // PrepareMaterialId check runs in memory on every loaded final-testing event.
                    var additionalEvents = this._additionalEventRepo.Where(e => e.Type == AdditionalEventTypes.FinalTesting).AsEnumerable().Where(e => e.Settings.PrepareMaterialId == @event.MaterialId);
                    foreach (var additionalEvent in additionalEvents)
                    {
                        // The event records are kept; only their profile assignments are removed.
                        additionalEvent.Profiles.Clear();
                    }
                }
                uow.Commit();
            }

        }


        /// <summary>
        /// A null or empty file name skips this step. Otherwise the name is combined with the
        /// courses directory, and only a path the repository reports as existing is disposed and
        /// deleted from the cache.
        /// </summary>
        private void DisposeAndDeleteMaterialFacade(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            var path = Path.Combine(CalvanexPaths.Default.Courses, fileName);
            if (this._materialRepository.Exists(path))
            {
                this._materialRepository.DisposeAndDeleteFromCache(path);
            }
        }
    }
}
