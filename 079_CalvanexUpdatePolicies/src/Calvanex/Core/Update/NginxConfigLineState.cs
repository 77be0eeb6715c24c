/*
 * Carries per-line state through PolicyBase.ModifyConfigFile: the text to write (null drops the
 * line), the write gate, and two flags that the editing lambdas pass along.
 */
namespace Calvanex.Core.Update
{
    public struct NginxConfigLineState
    {
        public string Line { get; set; }
        public bool MustWriteLine { get; set; }
        public bool BlockFound { get; set; }
        public bool NotWriteNextEmptyString { get; set; }
    }
}
