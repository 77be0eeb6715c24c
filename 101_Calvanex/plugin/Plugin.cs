namespace Calvanex.Prepare
{
    /// <summary>
    /// The Prepare plugin's switches that its views read.
    /// </summary>
    public static class Plugin
    {
        /// <summary>
        /// Whether the views offer the mobile app tab (the course QR code dialog and its links).
        /// </summary>
        public static bool ActivateMobileAppTab { get; set; }
    }
}
