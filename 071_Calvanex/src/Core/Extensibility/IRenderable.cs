using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Routing;

namespace Calvanex.Core.Extensibility
{
    /// <summary>
    /// Represents a renderable object
    /// </summary>
    public interface IRenderable
    {
        /// <summary>
        /// Renders an object
        /// </summary>
        /// <param name="context">View context</param>
        /// <param name="viewDataContainer">Provides view model data and view state</param>
        /// <param name="routeCollection">Route collection</param>
        /// <param name="args">Rendering arguments</param>
        void Render(ViewContext context,
            IViewDataContainer viewDataContainer,
            RouteCollection routeCollection,
            IDictionary<string, object> args);
    }
}
