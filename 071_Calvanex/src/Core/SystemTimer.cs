using System;

namespace Calvanex.Core
{
    /// <summary>
    /// The clock the licence checks read (the machine's local time).
    /// </summary>
    public static class SystemTimer
    {
        public static DateTime Now => DateTime.Now;
    }
}
