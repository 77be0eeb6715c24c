/*
 * Keeps local Profile and IntegrationProfileReference rows in step with the remote integration
 * service and sends worker data back to it. SyncWorkersProfiles first calls SyncProfiles, which
 * commits its own unit of work: it merges the remote profile list into Profile rows and rebuilds
 * the profession-to-profile references. A second unit of work then gives each active worker the
 * profiles linked to their primary profession and builds one EmployeeDto per worker. That batch
 * goes to ShiftProfiles.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NHibernate.Linq;
using Calvanex.Briefing.Configuration;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Configuration;
using Calvanex.Domain.LearningCenter;
using Calvanex.Integration.I18N;
using Calvanex.Service.Contract.AppointmentService;
using Calvanex.Service.Contract.AppointmentService.GetAllAppointmentsProfilesBunch;
using Calvanex.Service.Contract.KnowledgeControl.Shift;
using Calvanex.Service.Contract.ProfileService;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Integration
{
    public class ProfileIntegrationService
    {
        private readonly IRepository<Worker, int> _workerRepository;

        private readonly IRepository<Profile, int> _profileRepository;

        private readonly IRepository<Profession, int> _professionRepository;

        private readonly IRepository<IntegrationProfileReference, int> _integrationProfileRefRepository;

        private readonly CalvanexIntegrationService _integrationService;

        private readonly BriefingReadonlyXmlConfig _briefingConfig;

        private readonly IUnitOfWorkFactory _uowFactory;

        private readonly String _companyName;

        public ProfileIntegrationService(IRepositoryFactory repositoryFactory)
        {
            if (repositoryFactory == null)
                throw new ArgumentNullException("repositoryFactory");

            // Taken from the executing module's database, not from repositoryFactory; both
            // SyncWorkersProfiles and SyncProfiles open their write units of work from it.
            _uowFactory = PContext.ExecutingModule.Database.UnitOfWorkFactory;
            _workerRepository = repositoryFactory.CreateFor<Worker, int>();
            _profileRepository = repositoryFactory.CreateFor<Profile, int>();
            _professionRepository = repositoryFactory.CreateFor<Profession, int>();
            _integrationProfileRefRepository = repositoryFactory.CreateFor<IntegrationProfileReference, int>();
            _briefingConfig = new BriefingReadonlyXmlConfig();
            _companyName = Config.Get<CalvanexConfiguration>().Department;
            // Left null when the flag is off. Both ShiftProfiles overloads and
            // BriefingIdsCorrespondEnterprise test for null, while SyncWorkersProfiles tests the
            // flag before SyncProfiles uses the service.
            _integrationService = _briefingConfig.EnableCalvanexOKSIntegration ? new CalvanexIntegrationService(_briefingConfig) : null;
        }

        #region SyncWorkerProfiles

        public BulkShiftProfilesByNamesResponse SyncWorkersProfiles()
        {
            if (!_briefingConfig.EnableCalvanexOKSIntegration)
                return new BulkShiftProfilesByNamesResponse();

            // Runs and commits first, so the worker pass below reads the refreshed Profile rows
            // and the rebuilt references.
            SyncProfiles();
            var res = new Collection<EmployeeDto>();

            using (var unitOfWork = _uowFactory.CreateWrite())
            {
                var workers = _workerRepository.Where(w => w.IsActive).Fetch(e => e.Professions).ToList();
                var profileRefs = _integrationProfileRefRepository.ToList();
                var profiles = _profileRepository.ToList();

                foreach (var worker in workers)
                {
                    var workerSyncProfileIds = worker.Profiles.Select(e => e.SyncProfileId).ToList();
                    var workerPrimaryProfessionName = worker.Professions.Where(e => e.Profession.IsActive && e.IsPrimary).Select(e => e.Profession.Name).FirstOrDefault();
                    // Matches the primary profession ignoring case and skips ids the worker
                    // already has. For example, references Welder→5, welder→5 and Welder→7, with a
                    // worker holding 7, give [5]. With no active primary profession the name is
                    // null, and only a null reference profession would match.
                    var loadedSyncProfileIds = profileRefs.Where(e => String.Compare(workerPrimaryProfessionName, e.Profession, true) == 0 && !workerSyncProfileIds.Contains(e.SyncProfileId)).Select(e => e.SyncProfileId).Distinct().ToList();
                    // A reference is added only if a local Profile row has the same SyncProfileId.
                    var dbProfiles = profiles.Where(p => loadedSyncProfileIds.Contains(p.SyncProfileId)).ToList();
                    worker.AddProfiles(dbProfiles);
                    _workerRepository.Save(worker);
                    // The DTO lists are computed after AddProfiles, so they include the profiles
                    // just added; the unscheduled list is always sent empty.
                    res.Add(new EmployeeDto
                    {
                        Id = worker.Guid,
                        Company = _companyName,
                        Name = worker.Name,
                        Surname = worker.SecondName,
                        ThirdName = worker.ThirdName,
                        Number = worker.Number,
                        Group = worker.Subdivision.Name,
                        Email = worker.Email,
                        Birthday = worker.BirthDate,
                        WorkerProfilesWithoutProfessionProfiles = GetWorkerProfilesWithoutProfessionProfiles(worker, profileRefs).ToList(),
                        WorkerUnscheduledProfilesWithoutProfessionProfiles = new List<int>(),
                        WorkerProfessionProfiles = GetWorkerProfessionProfiles(worker, profileRefs).ToList(),
                        PrimaryProfessionName = workerPrimaryProfessionName,
                        IsAbsent = worker.IsTemporarilyAbsent
                    });
                }
                unitOfWork.Commit();
            }

            return ShiftProfiles(res, null);
        }

        /// <summary>
        /// Sends the worker's data with SyncWorker, then shifts each named profile's exam to
        /// shiftToDate. Does nothing when integration is disabled.
        /// </summary>
        public void ShiftProfiles(Worker worker, ICollection<string> profileNames, DateTime shiftToDate)
        {
            if (_integrationService == null)
                return;

            _integrationService.SyncWorker(worker, _companyName);
            foreach (var profile in profileNames)
                _integrationService.ShiftExamByProfile(worker.Guid, profile, shiftToDate);
        }

        public BulkShiftProfilesByNamesResponse ShiftProfiles(ICollection<EmployeeDto> workers, DateTime? shiftToDate)
        {
            if (_integrationService == null)
                return new BulkShiftProfilesByNamesResponse();

            return _integrationService.ShiftProfiles(workers, shiftToDate);
        }

        #endregion

        /// <summary>
        /// Maps each local profile Id to an enterprise profile Id by name. For example, local
        /// "Safety" with Id 3 and a returned Safety→42 give {3: 42}. ToDictionary throws if two
        /// local profiles share a name, and the indexer throws if a returned name is not an exact,
        /// case-sensitive local key.
        /// </summary>
        public IDictionary<int, int> BriefingIdsCorrespondEnterprise()
        {
            if (_integrationService == null)
                return new Dictionary<int, int>();

            var profiles = _profileRepository.GetAll().ToDictionary(e => e.Name);
            var profileCorrespondEnterpriseProfile = _integrationService.GetEnterpriseIdsBy(profiles.Keys.ToList());

            return profileCorrespondEnterpriseProfile.ToDictionary(e => profiles[e.ProfileName].Id, e => e.EnterpriseProfileId);
        }

        public IEnumerable<int> GetWorkerProfilesWithoutProfessionProfiles(Worker worker, IList<IntegrationProfileReference> integrationProfileRefs)
        {
            // Takes the worker's sync ids minus the profession-linked ids as a set difference,
            // which also drops duplicates. Profiles {1, 2, 3} with profession ids {2, 4} give {1,
            // 3}.
            return worker.Profiles.Select(p => p.SyncProfileId).Except(GetWorkerProfessionProfiles(worker, integrationProfileRefs));
        }

        public IEnumerable<int> GetWorkerProfessionProfiles(Worker worker, IList<IntegrationProfileReference> integrationProfileRefs)
        {
            // Uses all of the worker's professions, not only the primary or active one, and
            // matches names exactly and case-sensitively. The result is evaluated lazily and may
            // repeat ids.
            var workerProfessionNames = worker.Professions.Select(p => p.Profession.Name);
            return integrationProfileRefs.Where(r => workerProfessionNames.Contains(r.Profession)).Select(r => r.SyncProfileId);
        }

        /// <summary>
        /// Needs a non-null _integrationService; its only caller checks the integration flag first.
        /// </summary>
        private void SyncProfiles()
        {
            using (var unitOfWork = _uowFactory.CreateWrite())
            {
                var professionNames = _professionRepository.Select(e => e.Name).ToList();
                var response = _integrationService.GetAllAppointmentsProfilesBunch(professionNames);

                MergeProfiles(response.ProfileIdNames, _profileRepository.ToList());

                // All references are deleted and rebuilt from the response, so a profession absent
                // from the response loses its links.
                foreach (var profileRef in _integrationProfileRefRepository.AsEnumerable())
                    _integrationProfileRefRepository.Delete(profileRef);
                var integrationProfileRef = response.AppointmentsProfileIdNames.SelectMany(p => p.Value.Select(e => new IntegrationProfileReference { Profession = p.Key, Profile = e.Name, SyncProfileId = e.Id }));
                foreach (var profileRef in integrationProfileRef)
                    _integrationProfileRefRepository.Save(profileRef);
                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// For each loaded profile, a local profile with the same SyncProfileId but a different
        /// name (ignoring case) is renamed. Otherwise, a local profile with the same name but
        /// another SyncProfileId takes the loaded id. Otherwise, if no local profile had the id, a
        /// new one is inserted.
        /// </summary>
        private void MergeProfiles(ICollection<ProfileDto> loadedProfiles, ICollection<Profile> profiles)
        {
            foreach (var loadedProfile in loadedProfiles)
            {
                var profileById = profiles.FirstOrDefault(e => e.SyncProfileId == loadedProfile.Id);
                if (profileById != null && !string.Equals(profileById.Name, loadedProfile.Name, StringComparison.CurrentCultureIgnoreCase))
                {
                    profileById.Name = loadedProfile.Name;
                    _profileRepository.Save(profileById);
                    continue;
                }

                var profileByName = profiles.FirstOrDefault(e => string.Equals(e.Name, loadedProfile.Name, StringComparison.CurrentCultureIgnoreCase));
                // For example, local {10, "Fire"} and loaded {11, "fire"} have no id match but the
                // names match, so the row's id becomes 11 and it survives the delete pass below.
                if (profileByName != null && profileByName.SyncProfileId != loadedProfile.Id)
                {
                    profileByName.SyncProfileId = loadedProfile.Id;
                    _profileRepository.Save(profileByName);
                    continue;
                }

                if (profileById == null)
                    _profileRepository.Save(new Profile { SyncProfileId = loadedProfile.Id, Name = loadedProfile.Name });
            }

            // Throws if the loaded list repeats an id. Local profiles whose SyncProfileId is not
            // among the loaded ids are deleted; rows inserted above are not in profiles and are
            // never checked here.
            var loadedProfileIds = loadedProfiles.ToDictionary(e => e.Id);
            foreach (var profile in profiles.Where(p => !loadedProfileIds.ContainsKey(p.SyncProfileId)))
            {
                // Clearing Workers first detaches the profile from its workers before the row is
                // deleted.
                profile.Workers.Clear();
                _profileRepository.Delete(profile);
            }
        }
    }
}
