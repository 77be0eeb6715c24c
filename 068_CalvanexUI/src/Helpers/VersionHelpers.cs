/*
 * Extension methods on PlatformHelper that return version strings. One reads the assembly of the
 * executing module's context, the other reads the assembly that defines PContext.
 */
using System.Web.Mvc;
using Calvanex.Core.Mvc;
using JALNOTIX.Core;

namespace Calvanex.UI.Helpers
{
    public static class VersionHelpers
    {
        public static string CurrentCalvanexVersion(this PlatformHelper helper)
        {
            return PContext.ExecutingModule.Context.Assembly.GetName().Version.ToString();
        }

        public static string CurrentVersion(this PlatformHelper helper)
        {
            return typeof (PContext).Assembly.GetName().Version.ToString();
        }
    }
}
