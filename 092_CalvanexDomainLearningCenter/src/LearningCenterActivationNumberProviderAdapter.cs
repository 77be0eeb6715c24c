/*
 * Exposes a core activation provider's activation number and subscription course count through the
 * catalogue's IActivationNumberProvider interface, asking the wrapped provider again on each
 * property read.
 */
using System;
using Calvanex.Core.Activation;

namespace Calvanex.Domain.LearningCenter
{
    public class LearningCenterActivationNumberProviderAdapter: Calvanex.Domain.Catalogue.IActivationNumberProvider
    {
        private IActivationNumberProvider _provider;

        public LearningCenterActivationNumberProviderAdapter(IActivationNumberProvider provider)
        {
            // Checked once here so both getters can call the wrapped provider without their own
            // null checks.
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            _provider = provider;
        }

        public int ActivationNumber
        {
            get
            {
                return _provider.GetActivationNumber();
            }
        }

        public int SubscriptionCountCourses
        {
            get
            {
                return _provider.GetSubscriptionCountCourses();
            }
        }
    }
}
