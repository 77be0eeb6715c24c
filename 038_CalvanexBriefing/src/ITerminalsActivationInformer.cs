/*
 * Reports the counts of available, total and engaged terminals.
 */
namespace Calvanex.Briefing
{
    public interface ITerminalsActivationInformer
    {
        int GetAvailableTerminals();

        int GetFullAmountOfTerminals();

        int GetEngagedTerminals();
    }
}
