using Calvanex.I18N.Core;

namespace Calvanex.Core.Mvc.Security
{
	/// <summary>
	/// The workplace token cookie could not be read back: the browser keeps no cookies.
	/// </summary>
	public class CookiesDisabledException : System.Exception
	{
		public CookiesDisabledException()
			: base(Messages.CookiesDisabled)
		{
		}
	}
}
