/*
 * Pairs the entity found during a login check with a flag saying whether the check succeeded; both
 * are fixed at construction.
 */
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.DataServices
{
	public class AuthenticateResult<T> where T : IEntity
	{
		public AuthenticateResult(T entity, bool result)
		{
			Entity = entity;
			IsAuthenticated = result;
		}

		public T Entity { get; private set; }

		public bool IsAuthenticated { get; private set; }
	}
}
