using System.Collections.Generic;

namespace Calvanex.Service.Contract.AppointmentService
{
    /// <summary>
    /// A profile by id and name (061 AppointmentProfileService, 057 ProfileIntegrationService).
    /// </summary>
    public class ProfileDto
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}

namespace Calvanex.Service.Contract.AppointmentService.GetAppointmentsProfiles
{
    /// <summary>
    /// POST api/appointments/profiles: names of the synced profiles of each named appointment.
    /// </summary>
    public interface IGetAppointmentsProfiles
    {
        GetAppointmentsProfilesResponse Post(GetAppointmentsProfiles request);
    }

    public class GetAppointmentsProfiles
    {
        public ICollection<string> ProfessionNames { get; set; }
    }

    public class GetAppointmentsProfilesResponse
    {
        public Dictionary<string, ICollection<string>> AppointmentsProfiles { get; set; }
    }
}

namespace Calvanex.Service.Contract.AppointmentService.GetAllAppointmentsProfilesBunch
{
    /// <summary>
    /// POST api/appointments/all-profiles-and-appointments-profiles: the synced profiles of each named
    /// appointment, and all synced profiles.
    /// </summary>
    public interface IGetAllAppointmentsProfilesBunch
    {
        GetAllAppointmentsProfilesBunchResponse Post(GetAllAppointmentsProfilesBunch request);
    }

    public class GetAllAppointmentsProfilesBunch
    {
        public ICollection<string> ProfessionNames { get; set; }
    }

    public class GetAllAppointmentsProfilesBunchResponse
    {
        public Dictionary<string, ICollection<ProfileDto>> AppointmentsProfileIdNames { get; set; }

        public ICollection<ProfileDto> ProfileIdNames { get; set; }
    }
}
