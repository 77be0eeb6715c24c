namespace Calvanex.Briefing.Domain.Utils
{
    /// <summary>
    /// A view model filtered by profession and subdivision
    /// (<see cref="ProfessionAndSubdivisionContainingModelFillerDecorator"/>).
    /// </summary>
    public interface IFilterableByProfessionAndSubdivisionModel : IFilterableByProfessionModel, IFilterableBySubdivisionModel
    {
    }
}
