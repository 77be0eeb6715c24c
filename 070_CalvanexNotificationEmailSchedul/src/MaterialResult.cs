using System.Collections.Generic;

namespace Calvanex.Notification.Email.Scheduler
{
    /// <summary>
    /// One exam (material) of a worker with the responsibles who hear of it.
    /// </summary>
    public class MaterialResult
    {
        public Material Material { get; set; }

        public List<Responsible> Responsibles { get; set; } = new List<Responsible>();
    }
}
