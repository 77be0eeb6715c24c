/*
 * Sets the next exam date for each employee and profile pair in the dictionary. One repository
 * read loads the stored results for all the listed employees, profiles and exam type. Each pair
 * then either reuses its matching result or gets a new temporary one. The changes are gathered
 * into an insert batch and an update batch, and each batch is written in a single call.
 */
using Calvanex.Domain.Exam.NHibernate.Repositories;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.ProfileResults;
using JALNOTIX.Core.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Domain.Exam.NHibernate.ProfileResults
{
    /// <summary>
    /// Оперирует временными и постоянными результатами профилей при смещении (шифтинге).
    /// </summary>
    public class DisconnectedProfileShiftingService : IDisconnectedProfileShiftingService
    {
        /// <summary>
        /// Set once in the constructor, which rejects null, so the methods never see a null
        /// repository.
        /// </summary>
        private readonly IDisconnectedProfileResultSchemaRepositoryForShifting _repository;

        /// <summary>
        /// Инициализация экземпляра <see cref="DisconnectedProfileShiftingService"/>.
        /// </summary>
        /// <param name="repository">Репозитоий для работы с результатами профилей.</param>
        public DisconnectedProfileShiftingService(IDisconnectedProfileResultSchemaRepositoryForShifting repository)
        {
            if (repository == null) throw new ArgumentNullException("repository");
            _repository = repository;
        }

        /// <inheritdoc />
        public void ShiftProfiles(Dictionary<Guid, List<int>> employeeProfiles, DateTime shiftDate, ProfileExamType examType)
        {
            // The filter receives the employee ids and profile ids as two separate lists, so it
            // can return results for pairs that were not requested. The exact pair is matched
            // later, inside the loop.
            var profileIds = employeeProfiles.Values.SelectMany(s => s).ToList();
            var employeeIds = employeeProfiles.Select(e => e.Key).ToList();
            ICollection<ProfileResultDto> existingProfileResults = _repository.GetAll(
                new DisconnectedProfileResultForShiftingFilter()
                {
                    EmployeeIds = employeeIds,
                    ProfileIds = profileIds,
                    ExamType = examType
                });
            var profileResultsToInsert = new List<ProfileResultDto>();
            var profileResultsToUpdate = new List<ProfileResultDto>();
            foreach (var profileData in employeeProfiles)
            {
                var employee = profileData.Key;
                foreach (var profile in profileData.Value)
                {
                    // If several stored results match the same pair, only the first one is used.
                    var existing = existingProfileResults.FirstOrDefault(x => x.ConcreteEmployeeId == employee && x.ConcreteProfileId == profile);
                    //если нет временной дата или дата из предыдущей аттестации
                    if (existing == null || (!existing.IsTemporary && existing.ExamType != ProfileExamType.Planned))
                    {
                        // A new temporary result is created when there is no match, or when the
                        // match is permanent and its type is not Planned. For example, a permanent
                        // result of another exam type stays untouched, and a new row dated
                        // shiftDate is added next to it.
                        existing = new ProfileResultDto()
                        {
                            ConcreteEmployeeId = employee,
                            ConcreteProfileId = profile,
                            NextDate = shiftDate,
                            IsTemporary = true,
                            ExamType = examType,
                            IsClosed = false,
                        };
                        profileResultsToInsert.Add(existing);
                    }
                    else
                    {
                        // Temporary or Planned results are reused. Their IsTemporary and ExamType
                        // stay as stored; only the date changes and the result is reopened.
                        existing.NextDate = shiftDate;
                        existing.IsClosed = false;
                        profileResultsToUpdate.Add(existing);
                    }
                }
            }
            // Each batch goes to the repository only if it is not empty. Inserts are written
            // before updates.
            if (profileResultsToInsert.Any()) _repository.Insert(profileResultsToInsert.ToArray());
            if (profileResultsToUpdate.Any()) _repository.Update(profileResultsToUpdate.ToArray());
        }
    }
}
