namespace Calvanex.Briefing.Domain.Utils
{
    /// <summary>
    /// A view model whose filter lists a <see cref="ModelFiller{TModel}"/> fills.
    /// </summary>
    public interface IFilterableModel
    {
    }
}
