namespace Calvanex.Briefing.Domain.DataServices
{
	using System;
	using System.Linq;
	
	using JALNOTIX.Core.Data;

	using Calvanex.Briefing.Domain.Entities;


	/// <summary>
	/// Проверяет существует ли уже пользователь с таким же логином
	/// </summary>
	public class SystemUserByLoginExistsValidator : IEntityValidator<SystemUser>
	{
		public bool Validate(SystemUser entity)
		{
			var login = entity.Login.Trim().ToLower();
			return !Repository.Of<SystemUser>().Any(e => e.Login.Trim().ToLower() == login && e.Id != entity.Id);
		}
	}
}
