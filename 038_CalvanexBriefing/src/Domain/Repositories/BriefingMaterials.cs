/*
 * Holds a material id and a flag marking it as a briefing.
 */
namespace Calvanex.Briefing.Domain.Repositories
{
    public class BriefingMaterials
    {
        public int MaterialId { get; set; }

        public bool IsBriefing { get; set; }
    }
}
