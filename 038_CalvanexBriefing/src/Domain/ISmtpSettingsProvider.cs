/*
 * Returns the current SMTP settings in flattened form.
 */
using Calvanex.Briefing.Domain.NotPersisted;

namespace Calvanex.Briefing.Domain
{
    public interface ISmtpSettingsProvider
    {
        FlattenedSmtpSettings GetCurrent();
    }
}
