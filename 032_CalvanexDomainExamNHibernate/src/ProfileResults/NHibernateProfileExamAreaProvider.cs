/*
 * Finds the exam areas for one employee and one material by joining the profile courses that use
 * the material with that employee's flattened profile results on profile id. Each matching
 * profile's stored exam-area text is then deserialized into separate area strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Linq;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.LearningCenter.Views;

namespace Calvanex.Domain.Exam.NHibernate.ProfileResults
{
    public class NHibernateProfileExamAreaProvider : IProfileExamAreaProvider
    {
        private readonly IRepositoryFactory _repositoryFactory;
        private readonly IFlattenedProfileResultRepository _flattenedProfileResultRepository;

        public NHibernateProfileExamAreaProvider(
            IRepositoryFactory repositoryFactory,
            IFlattenedProfileResultRepository flattenedProfileResultRepository)
        {
            if (repositoryFactory == null)
                throw new ArgumentNullException("repositoryFactory");
            _repositoryFactory = repositoryFactory;
            _flattenedProfileResultRepository = flattenedProfileResultRepository;
        }

        public IEnumerable<string> GetExamAreaBy(Guid employeeId, Guid materialId)
        {
            // Loads the employee's flattened results, which are joined in memory below.
            var results = _flattenedProfileResultRepository.
                GetAllBy(new PersonalPartitionFilter() { EmployeeId = employeeId });

            // AsEnumerable ends the database query after the material filter, so the join, the
            // null check and the deserialization run in memory. Nothing removes duplicates, so a
            // profile matched by several result rows yields its areas once per row.
            return _repositoryFactory.CreateFor<ProfileCourse, int>().Where(e => e.MaterialId == materialId)
                .AsEnumerable()
                .Join(results, e => e.Profile.Id, e => e.ProfileId, (c, r) => new { Profile = c.Profile, EmployeeId = r.EmployeeId })
                .Where(e => e.EmployeeId == employeeId && e.Profile.ExamArea != null)
                .Select(e => e.Profile.ExamArea)
                .SelectMany(Profile.DeserializeExamAreas).ToList();
        }
    }
}
