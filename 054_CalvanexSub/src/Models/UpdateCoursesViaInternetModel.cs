/*
 * JSON body for both internet course update endpoints: client, version, course list, seed and
 * login.
 */
namespace Calvanex.Sub.Models
{
    public class UpdateCoursesViaInternetModel
    {
        public string ClientId { get; set; }
        public string ClientVersion { get; set; }
        public string[] Courses { get; set; }
        public string Seed { get; set; }
        public string UserLoginRequestUpdate { get; set; }
    }
}
