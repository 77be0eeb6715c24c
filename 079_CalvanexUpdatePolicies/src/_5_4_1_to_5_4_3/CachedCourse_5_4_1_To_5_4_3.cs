/*
 * Cached course row; the policy recomputes HasTickets from the package named by Filename.
 */
namespace Calvanex.UpdatePolicies._5_4_1_to_5_4_3
{
    public class CachedCourse_5_4_1_To_5_4_3
    {
        public int Id { get; set; }
        public string Filename { get; set; }
        public bool? HasTickets { get; set; }
    }
}
