/*
 * Creates or updates one profile per exam area found on material branches, and attaches each
 * branch's material to the profile for its area. Profile names come from a shared template filled
 * with the area, so branches with the same area share one profile. New profiles get the configured
 * periodicity and the current time for their date fields. The built dictionary carries profiles
 * between steps of the projection, and everything is saved in one unit of work at the end.
 */
namespace Calvanex.Domain.LearningCenter.Jobs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using JALNOTIX.Core.Data;
    using JALNOTIX.Core.Jobs;

    using Calvanex.Domain.Catalogue.OrmLite.Repositories;
    using Calvanex.Domain.LearningCenter.Entities;
    using Calvanex.I18N;

    public class CreateExamAreasProfilesCalvanexJob : ICalvanexJob<CalvanexJobVoid>
    {
        private readonly IMaterialBranchWithExamAreasRepository _materialBranchWithExamAreasRepository;

        private readonly IRepository<Profile, int> _profileRepository;

        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        /// <summary>
        /// Given only to profiles created by this job; existing profiles keep their own
        /// periodicity.
        /// </summary>
        private readonly int _periodicity;

        public CreateExamAreasProfilesCalvanexJob(
            IMaterialBranchWithExamAreasRepository materialBranchWithExamAreasRepository,
            IRepository<Profile, int> profileRepository,
            IUnitOfWorkFactory unitOfWorkFactory,
            int periodicity)
        {
            _materialBranchWithExamAreasRepository = materialBranchWithExamAreasRepository;

            _profileRepository = profileRepository;

            _unitOfWorkFactory = unitOfWorkFactory;

            _periodicity = periodicity;
        }

        public CalvanexJobVoid Execute()
        {
            // Maps each profile name to the profile already handled in this run. Later branches
            // with the same area then reuse that object instead of querying the repository again
            // or creating a second new profile.
            var built = new Dictionary<string, Profile>();

            // Several branches can return the same profile object, and Distinct drops those
            // repeats before saving.
            var entities = _materialBranchWithExamAreasRepository.GetAll().Select(
                e =>
                {
                    var name = string.Format(Calvanex.I18N.Domain.LearningCenter.AreaProfileNameTemplate, e.MaterialBranchArea);

                    // The dictionary is checked first, then the repository; a new profile is made
                    // only when both miss.
                    var entity = built.ContainsKey(name) ? built[name] : _profileRepository.FirstOrDefault(p => p.Name == name);

                    if (entity == null)
                    {
                        var now = DateTime.Now;

                        entity = new Profile()
                        {
                            Name = name,

                            Periodicity = _periodicity,

                            ChangeInCoursesDate = now,

                            CourseLastReswitched = now,

                            AdditionalEventsLastModified = now
                        };
                    }

                    // ExamAreas is read into a working list; changes are written back by
                    // serializing that list into ExamArea.
                    var areas = entity.ExamAreas.ToList();

                    // If the area was already listed before this run, the profile is returned
                    // unchanged and the material is not added again. A profile built earlier in
                    // this run for the same area gets this branch's material too.
                    if (areas.Contains(e.MaterialBranchArea) && !built.ContainsKey(name))
                    {
                        return entity;
                    }

                    built[name] = entity;

                    // With two branches for area X and no stored profile, the first branch creates
                    // the profile, adds X and adds its material. The second branch finds the
                    // profile in built, skips X and adds only its own material.
                    if (!areas.Contains(e.MaterialBranchArea))
                    {
                        areas.Add(e.MaterialBranchArea);

                        entity.ExamArea = Profile.SerializeExamAreas(areas);
                    }

                    entity.Courses.Add(
                        new ProfileCourse()
                        {
                            MaterialId = e.UniqueId,

                            Profile = entity
                        });

                    return entity;
                })
                .Distinct()
                .ToList();

            // Each profile is saved and everything is committed together.
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                foreach (var entity in entities)
                {
                    _profileRepository.Save(entity);
                }

                unitOfWork.Commit();
            }

            return new CalvanexJobVoid();
        }
    }
}
