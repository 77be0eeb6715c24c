using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace Calvanex.Monitoring.ViewModels
{
    /// <summary>
    /// The form that finishes the selected profiles: the protocol file and number and the result.
    /// </summary>
    public class BulkMonitoringFinishProfilesViewModel
    {
        public HttpPostedFileBase Protocol { get; set; }

        public string ProtocolNumber { get; set; }

        public IEnumerable<SelectListItem> ResultTypes { get; set; }
    }
}
