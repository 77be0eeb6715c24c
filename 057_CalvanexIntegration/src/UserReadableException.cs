using System;

namespace Calvanex.Integration
{
    /// <summary>
    /// A failure of the integration whose message is meant for the user as it stands (a localized
    /// text of CalvanexIntegration).
    /// </summary>
    public class UserReadableException : Exception
    {
        public UserReadableException(string message)
            : base(message)
        {
        }
    }
}
