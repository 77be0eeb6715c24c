using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using NHibernate.Linq;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    /// <summary>
    /// The materials an employee has passed an exam on today (the day window of the existing
    /// attempt provider and the employee service): final exams and preliminary exams apart, each
    /// material with its latest passed attempt.
    /// </summary>
    public class NHibernatePassedMaterialsInternalProvider : IPassedMaterialsProvider
    {
        private readonly IRepositoryFactory _repoFactory;

        public NHibernatePassedMaterialsInternalProvider(IRepositoryFactory repoFactory)
        {
            if (repoFactory == null) throw new ArgumentNullException(nameof(repoFactory));

            _repoFactory = repoFactory;
        }

        public ExamPassedMaterials GetPassedMaterials(Guid concreteEmployeeId)
        {
            var today = DateTime.Today;
            // The exam repository also returns the preliminary attempts (a subclass of exam).
            var passed = _repoFactory.CreateFor<ExamAttemptSchema, Guid>()
                .Where(a => a.ConcreteEmployeeId == concreteEmployeeId && !a.IsDeleted && a.IsFinished && a.IsPassed
                            && a.FinishTime >= today)
                .Fetch(a => a.TestMapped)
                .ToList();

            var final = LatestByMaterial(passed.Where(a => !(a is PreliminaryExamAttemptSchema)));
            var preliminary = LatestByMaterial(passed.OfType<PreliminaryExamAttemptSchema>());

            return new ExamPassedMaterials
            {
                PassedMaterials = final.Keys.ToList(),
                PreliminaryPassedMaterials = preliminary.Keys.ToList(),
                PassedAttempts = final,
                PreliminaryPassedAttempts = preliminary,
                AllPassedCoursesCodes = passed.Select(a => a.TestMapped.Code).Distinct().ToList()
            };
        }

        private static IDictionary<Guid, Guid> LatestByMaterial(IEnumerable<ExamAttemptSchema> attempts)
        {
            return attempts
                .GroupBy(a => a.TestMapped.UniqueId)
                .ToDictionary(g => g.Key, g => g.OrderByDescending(a => a.FinishTime).First().Id);
        }
    }
}
