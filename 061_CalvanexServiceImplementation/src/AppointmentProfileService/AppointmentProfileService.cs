/*
 * Answers two requests that map profession names to the sync-enabled profiles of matching active
 * appointments. Each Post opens a unit of work and calls a private helper. The helper loads the
 * active appointments, keeps those whose name matches a requested profession ignoring case, and
 * keys the result by the lower-cased name. One request returns profile names only. The other
 * returns id/name pairs plus the list of every sync-enabled profile.
 */
namespace Calvanex.Service.Implementation.AppointmentProfileService {
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using JALNOTIX.Core.Data;
    using JALNOTIX.Core.ServiceStack.Service;
    using Calvanex.Domain.LearningCenter.Entities;
    using Calvanex.Service.Contract.AppointmentService;
    using Calvanex.Service.Contract.AppointmentService.GetAppointmentsProfiles;
    using Calvanex.Service.Contract.AppointmentService.GetAllAppointmentsProfilesBunch;

    public class AppointmentProfileService : DataServiceBase, IGetAppointmentsProfiles, IGetAllAppointmentsProfilesBunch {
        private readonly IRepository<Appointment, int> _appointmentRepo;
        private readonly IRepository<Profile, int> _profileRepo;

        public AppointmentProfileService(
            IUnitOfWorkFactory unitOfWorkFactory,
            IRepositoryFactory repositoryFactory 
        ) : base(unitOfWorkFactory, repositoryFactory) {

            // Both repositories are created once here and reused by every request this instance
            // handles.
            _appointmentRepo = RepositoryFactory.CreateFor<Appointment, int>();
            _profileRepo = RepositoryFactory.CreateFor<Profile, int>();
        }
        public GetAppointmentsProfilesResponse Post(GetAppointmentsProfiles request) {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            using (UnitOfWork.Create()) {
                // The cast succeeds because the helper builds its result with ToDictionary, which
                // returns a Dictionary, and its null-input branch also returns a Dictionary.
                return new GetAppointmentsProfilesResponse {
                    AppointmentsProfiles = (Dictionary<string, ICollection<string>>) GetAppointmentsProfilesBy(request.ProfessionNames)
                };
            }
        }

        public GetAllAppointmentsProfilesBunchResponse Post(GetAllAppointmentsProfilesBunch request) {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            using (UnitOfWork.Create()) {
                // ProfileIdNames does not depend on ProfessionNames: it lists every profile with
                // AllowSync set, whatever the request asked for.
                return new GetAllAppointmentsProfilesBunchResponse {
                    AppointmentsProfileIdNames = (Dictionary<string, ICollection<ProfileDto>>) GetAppointmentsProfileIdNamesBy(request.ProfessionNames),
                    ProfileIdNames =  _profileRepo
                            .GetAll()
                            .Where(p => p.AllowSync)
                            .Select(e => new ProfileDto { Id = e.Id, Name = e.Name })
                            .ToList()
                };
            }
        }

        /// <summary>
        /// A null professionNames gives an empty map instead of an exception, and an empty
        /// collection also gives an empty map because nothing can match.
        /// </summary>
        private IDictionary<string, ICollection<ProfileDto>> GetAppointmentsProfileIdNamesBy(ICollection<string> professionNames) {
            if (professionNames == null)
                return new Dictionary<string, ICollection<ProfileDto>>();

            // The name filter runs after ToList, so the case-insensitive comparer is applied in
            // memory over every active appointment rather than inside the repository query.
            return _appointmentRepo
                .Where(a => a.IsActive)
                .ToList()
                .Where(a => professionNames.Contains(a.Name, StringComparer.InvariantCultureIgnoreCase))
                .GroupBy(a => a.Name.ToLower())
                .ToDictionary(a => a.Key, a => a.First().Profiles.Where(p => p.AllowSync).Select(p => new ProfileDto { Id = p.Id, Name = p.Name }).ToList() as ICollection<ProfileDto>);
        }

        #region Backward compatibility
        /// <summary>
        /// This uses the same pipeline as the id/name helper, but each value holds only profile
        /// names. For example, a request for "NURSE" with active appointments "Nurse" and "nurse"
        /// gives one key, "nurse", holding the sync-enabled profiles of whichever of the two comes
        /// first.
        /// </summary>
        private IDictionary<string, ICollection<string>> GetAppointmentsProfilesBy(ICollection<string> professionNames) {
            if (professionNames == null)
                return new Dictionary<string, ICollection<string>>();

            return _appointmentRepo
                .Where(a => a.IsActive)
                .ToList()
                .Where(a => professionNames.Contains(a.Name, StringComparer.InvariantCultureIgnoreCase))
                .GroupBy(a => a.Name.ToLower())
                .ToDictionary(a => a.Key, a => a.First().Profiles.Where(p => p.AllowSync).Select(p => p.Name).ToList() as ICollection<string>);
        }
        #endregion Backward compatibility
    }
}
