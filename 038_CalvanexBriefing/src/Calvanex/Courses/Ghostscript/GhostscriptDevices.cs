namespace Calvanex.Courses.Ghostscript
{
    /// <summary>
    /// Ghostscript output devices (GhostscriptSettings.Device).
    /// </summary>
    public enum GhostscriptDevices
    {
        UNDEFINED
    }
}
