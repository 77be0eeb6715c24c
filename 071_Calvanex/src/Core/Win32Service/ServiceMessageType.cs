/*
 * Numeric codes for messages the Windows service handles, starting at one.
 */
namespace Calvanex.Core.Win32Service
{
    public enum ServiceMessageType
    {
        GetStatus = 1,

        Start = 2,

        Stop = 3,

        ChangeSettings = 4,

        Update = 5,

        Restore = 6,

        OpenDefault = 7
    }
}
