/*
 * Builds a briefing package from a briefing document and a question file at the destination,
 * returning its material info.
 */
namespace Calvanex.Briefing.Briefings
{
    public interface IBriefingService
    {
        MaterialInfo Create(string briefingFileName, string questionsFileName, string profession, int questionsCount, int period, string destination);
    }
}
