/*
 * Exceptions carrying localised activation messages. ActivationExpiredException derives from
 * NotActivatedException, so one catch handles both.
 */
using Calvanex.I18N.Core;

namespace Calvanex.Core.Mvc.Security
{
	public class NotActivatedException : System.Exception
	{
		internal NotActivatedException(string text)
			: base(text)
		{
		}

		public NotActivatedException()
			: base(Messages.NotActivated)
		{
		}
	}

	public class ActivationExpiredException : NotActivatedException
	{
		public ActivationExpiredException()
			: base(Messages.ActivationExpired)
		{
		}
	}
}
