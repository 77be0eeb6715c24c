namespace Calvanex.Briefing.Domain.DataServices
{
	using System.Linq;

	using JALNOTIX.Core.Data;
	
	using Calvanex.Briefing.Domain.Entities;


	/// <summary>
	/// Проверяет существует ли уже в системе подразделение с таким же названием
	/// </summary>
	public class SubdivisionByNameExistsValidator : IEntityValidator<Subdivision>
	{
		public bool Validate(Subdivision entity)
		{
			var testSubdivisionName = entity.Name.Trim().ToLower();
			return !Repository.Of<Subdivision>().Any(e => e.Name.Trim().ToLower() == testSubdivisionName && e.Id != entity.Id);
		}
	}
}
