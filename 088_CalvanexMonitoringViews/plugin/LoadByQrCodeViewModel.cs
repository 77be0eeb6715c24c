using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.Monitoring.ViewModels
{
    /// <summary>
    /// The dialog that loads results by QR code into a group.
    /// </summary>
    public class LoadByQrCodeViewModel
    {
        public int? GroupId { get; set; }

        public IEnumerable<SelectListItem> Groups { get; set; }
    }
}
