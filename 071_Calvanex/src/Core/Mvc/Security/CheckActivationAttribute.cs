/*
 * Action filter that checks activation before each action runs. Since isMaster is set to true, the
 * NotActivated and InvalidActivation states always throw NotActivatedException. The Expired state
 * throws ActivationExpiredException only when the key is flagged as a trial, and other states let
 * the action run.
 */
using System;
using System.Web.Mvc;
using Calvanex.I18N.Core;
using Calvanex.Core.Security;

namespace Calvanex.Core.Mvc.Security
{
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	public class CheckActivationAttribute : ActionFilterAttribute
	{
		public override void OnActionExecuting(ActionExecutingContext filterContext)
		{
			CalvanexModule module = (CalvanexModule)JALNOTIX.Core.PContext.ExecutingModule;
			bool isMaster = true;

			switch (Calvanex.Core.Security.Binding.EnsureActivation())
			{
				case ActivationState.NotActivated:
				case ActivationState.InvalidActivation:
					if (isMaster)
						throw new NotActivatedException();
					break;
				case ActivationState.Expired:
					if (module.Activation.GetActivationKeyInfo().Flags.HasFlag(CalvanexActivationKeyFlags.IsTrial))
						throw new ActivationExpiredException();
					break;
			}
		}
	}
}
