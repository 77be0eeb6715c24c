/*
 * Holds the personal rating, global rating and rank computed for one worker.
 */
namespace Calvanex.Briefing.Domain.Repositories
{
	public class WorkerRatingData
	{
		public int GlobalRating { get; set; }

		public int PersonalRating { get; set; }

		public int RankNumber { get; set; }
	}
}
