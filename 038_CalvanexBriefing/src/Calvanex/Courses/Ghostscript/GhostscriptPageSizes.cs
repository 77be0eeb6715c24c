namespace Calvanex.Courses.Ghostscript
{
    /// <summary>
    /// Named Ghostscript page sizes; UNDEFINED when the size is set by hand (GhostscriptPageSize.Manual).
    /// </summary>
    public enum GhostscriptPageSizes
    {
        UNDEFINED
    }
}
