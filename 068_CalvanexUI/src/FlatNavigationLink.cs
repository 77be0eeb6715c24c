/*
 * Represents one entry of the flat menu and writes it as an anchor tag. Parsing reads an optional
 * comma-separated list of request values to carry into the link. Rendering first checks the item's
 * condition, then adds CSS classes derived from the owning FlatNavigation's active name and style
 * map. It then merges the configured route values with matching values from the current request
 * and emits an MVC action link.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Xml.Linq;
using JALNOTIX.Core;

namespace Calvanex.UI
{
    /// <summary>
    /// Пункт плоской навигации
    /// </summary>
    public class FlatNavigationLink : NavigationLink
    {
        private FlatNavigation _navigation;
        private IList<string> _addFromRoutes;

        /// <summary>
        /// Создает экземляр <see cref="FlatNavigationLink" />
        /// </summary>
        /// <param name="module">Модуль</param>
        /// <param name="navigation">Плоская навигация</param>
        public FlatNavigationLink(IModule module, FlatNavigation navigation)
            : base(module)
        {
            _navigation = navigation;
            _addFromRoutes = new List<string>(0);
        }

        /// <summary>
        /// Проверяет: является ли модуль активным в настоящий момент
        /// </summary>
        public override bool IsActive(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection)
        {
            // Ordinal, case-sensitive match against the name the container stored during its own
            // Render call.
            return Name.Equals(_navigation.ActiveLinkName);
        }

        public override void Parse(XElement element)
        {
            base.Parse(element);

            // Добавляем список параметров, переносимых из текущего запроса
            XAttribute attr = element.Attribute(XName.Get("addFromRoutes"));
            if (attr == null)
                return;

            // For addFromRoutes="id,,page" the list becomes ["id", "page"]; entries are not
            // trimmed, so "id, page" keeps the leading space in " page".
            _addFromRoutes = attr.Value.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// Рендерит элемент меню
        /// </summary>
        /// <param name="context">Контекст представления</param>
        /// <param name="viewDataContainer">Контейнер представления</param>
        /// <param name="routeCollection">Коллекция маршрутов</param>
        /// <param name="roles">Перечень разрешенных ролей</param>
        public override void RenderLink(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection, string[] roles)
        {
            // Items whose condition is false produce no output at all.
            if (!IsAllowedByCondidtion())
                return;

            var attrs = new Dictionary<string, object>(1);
            var claddes = new Collection<string>();

            if (IsActive(context, viewDataContainer, routeCollection))
                claddes.Add("active");
            if (_navigation.CostumStyle != null && _navigation.CostumStyle.ContainsKey(Name))
                claddes.Add(_navigation.CostumStyle[Name]);

            // An active item with style "wide" gets class="active wide"; with neither, the class
            // attribute is an empty string.
            attrs.Add("class", string.Join(" ", claddes));
            var routeValues = new RouteValueDictionary(Routes);
            foreach (string routeKey in _addFromRoutes)
            {
                // Request values override configured ones with the same key; keys absent from the
                // request keep their configured value.
                var value = context.Controller.ValueProvider.GetValue(routeKey);             
                if (value != null)
                    routeValues[routeKey] = value.AttemptedValue;
            }
            var html = GetHtmlHelper(viewDataContainer);
                      
            // The action name comes from the route values, so the configured routes are expected
            // to contain an action entry.
            var link = html.ActionLink(Text, (string)routeValues["action"], routeValues, attrs);
            context.Writer.Write(link);
        }
    }
}
