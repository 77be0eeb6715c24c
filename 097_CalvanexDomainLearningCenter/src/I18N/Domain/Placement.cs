using System.Globalization;
using System.Resources;

namespace Calvanex.I18N.Domain
{
    /// <summary>
    /// Resource strings of Placement.resx beside it, looked up for the current UI culture.
    /// </summary>
    public class Placement
    {
        private static ResourceManager resourceMan;

        internal Placement()
        {
        }

        public static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Calvanex.I18N.Domain.Placement", typeof(Placement).Assembly));

        public static CultureInfo Culture { get; set; }

        public static string Name => ResourceManager.GetString("Name", Culture);
    }
}
