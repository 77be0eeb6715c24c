using System.Web;

namespace Calvanex.Monitoring.ViewModels
{
    /// <summary>
    /// The form that loads assigned profiles from a file into a group.
    /// </summary>
    public class AssignedProfilesFileViewModel
    {
        public int? GroupId { get; set; }

        public HttpPostedFileBase File { get; set; }
    }
}
