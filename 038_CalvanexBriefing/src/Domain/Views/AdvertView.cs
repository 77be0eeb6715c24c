using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Views
{
    /// <summary>
    /// An advert with the number of workers who have not passed it yet
    /// (read by DisconnectedAdvertBySubdevisionIdAndPassUntilRepository).
    /// </summary>
    public class AdvertView
    {
        public string Name { get; set; }

        public int NotPassedYetWorkersCount { get; set; }

        public string PassUntil { get; set; }

        public AdvertType Type { get; set; }
    }
}
