/*
 * Tracks the foreach nesting depth across rows while a template is parsed.
 */
namespace Calvanex.Reporting.Orl
{
    #region Auxilliary types

    public class OrlParsingContext
    {
        public OrlParsingContext() {
            ForeachCount = 0;
        }

        public int ForeachCount { get; set; }
    }
    #endregion
}
