using Calvanex.Core.Routing;

namespace Calvanex.Core
{
    /// <summary>
    /// The areas of the running application by name: "*" for the main module's controllers, and one
    /// per plugin (filled at application start); the controller factory looks controllers up here.
    /// </summary>
    public static class AreasTable
    {
        public static readonly CalvanexAreaCollection Areas = new CalvanexAreaCollection();
    }
}
