namespace Calvanex.Briefing.UI
{
    /// <summary>
    /// Layout of a list of briefing buttons (<see cref="ButtonsListExtensions"/>).
    /// </summary>
    public enum ButtonListType
    {
        TwoColumn,
        OneColumn,
        Carousel,
        Green,
        Small
    }
}
