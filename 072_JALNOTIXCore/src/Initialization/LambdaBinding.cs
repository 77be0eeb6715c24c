/*
 * Adapts a delegate into an IActivatable. The delegate is called on each activation and its result
 * boxed; a null delegate is rejected at construction.
 */
using System;

namespace JALNOTIX.Core.Initialization
{
	public class LambdaBinding<T> : IActivatable
	{
		private Func<T> _activate;

		public LambdaBinding(Func<T> activate)
		{
			if(activate == null)
			{
				throw new ArgumentNullException("activate");
			}

			this._activate = activate;
		}

		public object Activate()
		{
			return this._activate();
		}
	}
}
