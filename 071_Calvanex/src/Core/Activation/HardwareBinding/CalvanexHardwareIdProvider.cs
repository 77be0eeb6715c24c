using Calvanex.Core.Security.OSHBinding;

namespace Calvanex.Core.Activation.HardwareBinding
{
    /// <summary>
    /// This machine's hardware id, which activation keys are bound to: the platform's id as
    /// DefaultHardwareIdProvider reads it (Windows: the installation's registry id and the system
    /// volume; Linux: /var/lib/dbus/machine-id and the root drive).
    /// </summary>
    public class CalvanexHardwareIdProvider : DefaultHardwareIdProvider
    {
    }
}
