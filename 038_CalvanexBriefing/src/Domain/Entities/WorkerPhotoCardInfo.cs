/*
 * Plain data holder with a worker's full name, professions text and evidence text.
 */
namespace Calvanex.Briefing.Domain.Entities
{
    public class WorkerPhotoCardInfo
    {
        public string FullName { get; set; }
        public string Professions { get; set; }
        public string Evidence { get; set; }
    }
}
