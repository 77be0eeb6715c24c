/*
 * Exception type carrying only an optional message, with no extra data.
 */
using System;

namespace Calvanex.Domain.Common
{
	public class OptimisticLockingException
		: Exception
	{
		public OptimisticLockingException() { }

		public OptimisticLockingException(string message)
			: base(message) { }
	}
}
