/*
 * Lists three console options: no console, supported by default, or forced.
 */
namespace JALNOTIX.Core
{
    public enum ConsoleAllocation
    {
        NoConsole,
        SupportedByDefault,
        Forced
    }
}
