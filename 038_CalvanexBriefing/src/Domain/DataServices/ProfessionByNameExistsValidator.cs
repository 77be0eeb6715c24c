namespace Calvanex.Briefing.Domain.DataServices
{
	using System.Linq;

	using JALNOTIX.Core.Data;
	
	using Calvanex.Briefing.Domain.Entities;


	/// <summary>
	/// Проверяет существует ли уже в системе профессии с таким же названием
	/// </summary>
	public class ProfessionByNameExistsValidator : IEntityValidator<Profession>
	{
		public bool Validate(Profession entity)
		{
			var testProfessionName = entity.Name.Trim().ToLower();
			return !Repository.Of<Profession>().Any(e => e.Name.Trim().ToLower() == testProfessionName && e.Id != entity.Id && e.IsActive);
		}
	}
}
