/*
 * Holds a settable foreach counter for parsing, starting at zero.
 */
namespace Calvanex.Reporting.Orl
{
public class OrlParsingContext
{
    public OrlParsingContext()
    {
        ForeachCount = 0;
    }
    public int ForeachCount { get; set; }
}
}
