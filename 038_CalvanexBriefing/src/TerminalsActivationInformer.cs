/*
 * Reports licensed, registered and free terminal counts, using the activation state and the
 * terminal repository.
 */
using System;
using System.Linq;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Core.Security;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing
{
    public class TerminalsActivationInformer : ITerminalsActivationInformer
    {
        private readonly IModuleActivationContext _activationContext;

        public TerminalsActivationInformer(IModuleActivationContext activationContext)
        {
            if (activationContext == null)
                throw new ArgumentNullException("activationContext");

            _activationContext = activationContext;
        }

        public int GetAvailableTerminals()
        {
            // The result is clamped at zero: with 5 licensed and 7 registered terminals it is 0,
            // not -2.
            int exist = this.GetFullAmountOfTerminals() - this.GetEngagedTerminals();

            if (exist < 0)
                exist = 0;

            return exist;
        }

        public int GetEngagedTerminals()
        {
            // Queries the repository on each call; nothing is cached between calls.
            return Repository.Of<Terminal>().Count(e => e.RegistrationKey != null);
        }

        public int GetFullAmountOfTerminals()
        {
            var activationState = _activationContext.GetActivationManager().EnsureActivation();

            // Only the OK and Trial states grant terminals, and missing key info also gives 0.
            if (activationState != ActivationState.OK && activationState != ActivationState.Trial)
                return 0;

            return _activationContext.GetActivationKeyInfo()?.MaxUsers ?? 0;
        }
    }
}
