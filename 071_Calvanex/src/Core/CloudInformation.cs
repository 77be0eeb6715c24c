namespace Calvanex.Core
{
    /// <summary>
    /// Where users reach this installation when no node address is given: the web program's own
    /// address (server host and port settings). New study flows and e-mails link to it.
    /// </summary>
    public static class CloudInformation
    {
        public static string DefaultUrl
        {
            get { return "http://" + CalvanexPaths.CalvanexBaseUri; }
        }
    }
}
