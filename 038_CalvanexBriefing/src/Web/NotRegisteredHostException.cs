/*
 * Thrown when a host's binding key matches no cached terminal; the parameterless form uses the
 * localized message.
 */
using System;
using Calvanex.I18N.Core;

namespace Calvanex.Briefing.Web
{
   
    public class NotRegisteredHostException : Exception
    {
        public NotRegisteredHostException() : base(Messages.NotRegisteredHostException)
        {
        }

        public NotRegisteredHostException(string message) : base(message)
        {
        }
    }
}
