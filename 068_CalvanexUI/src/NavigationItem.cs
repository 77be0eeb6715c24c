using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using System.Xml.Linq;
using Calvanex.Core.Extensibility;
using Calvanex.Core.Web;
using JALNOTIX.Core;
using JALNOTIX.Core.Initialization;

namespace Calvanex.UI
{
    /// <summary>
    /// Элемент навигации
    /// </summary>
    public abstract class NavigationItem : ICustomExtension
    {
        /// <summary>
        /// Модуль-владелец
        /// </summary>
        protected virtual IModule Module { get; private set; }

        /// <summary>
        /// Приоритет
        /// </summary>
        public int Priority { get; private set; }
        /// <summary>
        /// Название, уникальный ID
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Отображаемый текст
        /// </summary>
        public string Text { get; private set; }
        /// <summary>
        /// Значение
        /// </summary>
        public string Value { get; private set; }
        /// <summary>
        /// Роли
        /// </summary>
        public string[] Roles { get; private set; }
        /// <summary>
        /// Условие отображения
        /// </summary>
        public bool Condition { get; private set; }

        /// <summary>
        /// Условие отображения (функция)
        /// </summary>
        /// <seealso cref="Condition"/>
        public Func<bool> ConditionFunction { get; private set; }

        /// <summary>
        /// Проверяет по параметру существует ли <see langword="conditionFunction" />. Если существует, выполняет <see langword="conditionFunction" /> и возвращает его значение.
        /// В ином случае возвращает <see langword="Condition" />
        /// </summary>
        public bool IsAllowedByCondidtion()
        {
            // Both must hold: a false Condition hides the item even if ConditionFunction would
            // return true, and with no function only Condition decides.
            return Condition && (ConditionFunction == null || ConditionFunction());
        }

        #region Parsing staff

        /// <summary>
        /// Создает <see cref="T:System.Collections.Generic.IDictionary`2" /> из атрибутов элемента <see langword="element" />
        /// </summary>
        /// <param name="element">Xml-элемент с атрибутами</param>
        protected virtual IDictionary<string, string> GetAttributes(XElement element)
        {
            // Keys are local names, so namespace prefixes are dropped; two attributes with the
            // same local name in different namespaces make ToDictionary throw.
            return element.Attributes().ToDictionary(k => k.Name.LocalName, v => v.Value);
        }

        /// <summary>
        /// Получает указанное <see langword="T" /> свойство статического класса
        /// </summary>
        /// <typeparam name="T">Тип свойства</typeparam>
        /// <param name="text">Путь к свойству, где первый параметр это префикс</param>
        protected virtual T ResolveProperty<T>(string text)
        {
            // The path is "Namespace.Type.Property", optionally followed by ", assembly";
            // everything after the first comma is kept as the assembly part of the type name.
            var resourceParts = text.Split(',');
            var resourcePath = resourceParts.First();

            // The last dotted segment is the member name and the rest is the type, e.g.
            // "A.B.Res.Title, A.B" gives type "A.B.Res, A.B" and property "Title".
            var segment = resourcePath.Split('.');
            var typeName = string.Join(".", segment.Take(segment.Length - 1));
            if (resourceParts.Length > 1)
                typeName = $"{typeName}, {string.Join(",", resourceParts.Skip(1))}";

            var propertyName = segment.Last();

            // An unknown type or property yields default(T), which is false for bool and null for
            // string; callers decide whether that is an error.
            var type = Module.Kernel.Resolver.SeekType(typeName);
            if (type == null)
                return default(T);

            var property = type.GetProperty(propertyName, BindingFlags.Static | BindingFlags.Public);
            if (property == null)
                return default(T);

            // Only public static properties are looked up, so no instance is passed; the cast
            // throws InvalidCastException when the property type is not T.
            return (T) property.GetValue(null, null);
        }

        /// <summary>
        /// Извлекает имя элемента навигации из атрибутов
        /// </summary>
        /// <param name="attributes">Атрибуты узла</param>
        protected virtual string ParseName(IDictionary<string, string> attributes)
        {
            // Name is required and must be non-empty; either failure throws.
            if (!attributes.TryGetValue("name", out string name))
                throw new InvalidOperationException("name attribute is required");
            if (string.IsNullOrEmpty(name))
                throw new InvalidOperationException("text should be not empty");

            return name;
        }

        /// <summary>
        /// Compared case-sensitively against Name; these items are hidden only in KnowledgeControl mode.
        /// </summary>
        private static readonly string[] ExcludedNavigationItemsByName = { "auth-scheme", "lms-integration" };

        /// <summary>
        /// Проверяет, является ли продукт олимпокс
        /// и содержит ли имя навигационного элемента имена навигационных элементов, которые нужно скрыть (auth-scheme, lms-integration)
        /// </summary>
        protected bool IsExcludedInOlimpoks() =>
            CalvanexProductInfo.Mode == CalvanexProductMode.KnowledgeControl && ExcludedNavigationItemsByName.Contains(Name);

        /// <summary>
        /// Получает приоритет в виде числа из атрибутов
        /// </summary>
        /// <param name="attributes">Атрибуты элемента</param>
        protected virtual int ParsePriority(IDictionary<string, string> attributes)
        {
            // Priority is required and must parse as an int, otherwise parsing throws.
            if (!attributes.TryGetValue("priority", out string priorityValue) 
                || !int.TryParse(priorityValue, out int priority))
                throw new InvalidOperationException("priority is missing or invalid");

            return priority;
        }
        /// <summary>
        /// Получает условие из атрибутов
        /// </summary>
        /// <param name="attributes">Атрибуты элемента</param>
        protected virtual bool ParseCondition(IDictionary<string, string> attributes)
        {
            // No condition attribute means the item is shown; an unresolvable path gives false and
            // hides it.
            if (!attributes.TryGetValue("condition", out string conditionProperty))
                return true;

            return ResolveProperty<bool>(conditionProperty);
        }

        /// <summary>
        /// Получает условие (функцию) из атрибутов
        /// </summary>
        /// <param name="attributes">Атрибуты элемента</param>
        protected virtual Func<bool> ParseConditionFunction(IDictionary<string, string> attributes)
        {
            // Same path format as ResolveProperty but naming a public static method; an unknown
            // type or method means no function.
            if (!attributes.TryGetValue("conditionFunction", out string conditionFunction))
                return null;

            var resourceParts = conditionFunction.Split(',');
            var resourcePath = resourceParts.First();

            var segment = resourcePath.Split('.');
            var typeName = string.Join(".", segment.Take(segment.Length - 1));
            if (resourceParts.Length > 1)
                typeName = $"{typeName}, {string.Join(",", resourceParts.Skip(1))}";
            var methodName = segment.Last();

            var type = Module.Kernel.Resolver.SeekType(typeName);
            var method = type?.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public);

            if (method == null)
                return null;

            // Binding succeeds only for a parameterless method returning bool; any other signature
            // makes CreateDelegate throw ArgumentException.
            var funcType = Expression.GetFuncType(typeof(bool));

            return (Func<bool>) Delegate.CreateDelegate(funcType, method);
        }

        /// <summary>
        /// Получает отображаемый текст из атрибутов
        /// </summary>
        /// <param name="attributes">Атрибуты элементов</param>
        protected virtual string ParseText(IDictionary<string, string> attributes)
        {
            // An explicit text attribute wins; resource is read only when text is absent, so an
            // empty text attribute throws below instead of falling back.
            if (!attributes.TryGetValue("text", out string text))
            {
                if (attributes.TryGetValue("resource", out string resource))
                {
                    text = ResolveProperty<string>(resource);
                    if (string.IsNullOrEmpty(text))
                        throw new InvalidOperationException($"can't resolve property '{attributes["resource"]}' for attribute 'resource'");
                }
                else
                {
                    throw new InvalidOperationException("node should contain text or resource attribute");
                }
            }
            if (string.IsNullOrEmpty(text))
                throw new InvalidOperationException("text should be not empty");

            return text;
        }

        /// <summary>
        /// Получает "значение" из атрибутов
        /// </summary>
        /// <param name="attributes">Атрибуты элементов</param>
        protected virtual string ParseValue(IDictionary<string, string> attributes)
        {
            attributes.TryGetValue("value", out string value);
            return value;
        }

        /// <summary>
        /// Получает массив ролей (до этого через запятую) из атрибутов
        /// </summary>
        /// <param name="attributes">Атрибуты элементов</param>
        protected virtual string[] ParseRoles(IDictionary<string, string> attributes)
        {
            // No roles attribute gives an empty array, which IsAllowedByRole treats as open to
            // everyone.
            var roles = new string[0];

            // Entries are trimmed but empty ones are kept, e.g. "a, ,b" gives "a", "" and "b".
            if (attributes.TryGetValue("roles", out string rolesValue))
                roles = rolesValue.Split(',').Select(p => p.Trim()).ToArray();

            return roles;
        }
        /// <summary>
        /// Извлекает значения необходимых полей из атрибутов
        /// </summary>
        /// <param name="attributes">Атрибуты узла</param>
        protected virtual void ParseAttributes(IDictionary<string, string> attributes)
        {
            // The first parser that throws stops parsing, and the properties set before it keep
            // their new values.
            Name = ParseName(attributes);
            Priority = ParsePriority(attributes);
            Text = ParseText(attributes);
            Value = ParseValue(attributes);
            Roles = ParseRoles(attributes);
            Condition = ParseCondition(attributes);
            ConditionFunction = ParseConditionFunction(attributes);
        }
        #endregion
        #region Рендеринг

        /// <summary>
        /// Получает хелпер для рендеринга в зависимости от типа контейнера
        /// </summary>
        /// <param name="viewDataContainer">Контейнер представления</param>
        protected virtual HtmlHelper GetHtmlHelper(IViewDataContainer viewDataContainer)
        {
            // Only these three view types are recognised; any other container gives null.
            if (viewDataContainer is ViewPage)
                return ((ViewPage)viewDataContainer).Html;
            if (viewDataContainer is ViewUserControl)
                return ((ViewUserControl)viewDataContainer).Html;
            if (viewDataContainer is ViewMasterPage)
                return ((ViewMasterPage)viewDataContainer).Html;
            return null;
        }

        /// <summary>
        /// Реализует шаблон для тегов A
        /// </summary>
        /// <param name="routes">Данные маршрута</param>
        /// <param name="attr">Атрибуты тега</param>
        /// <returns>Тег привязки действия</returns>
        protected virtual string ActionLink(RouteValueDictionary routes, Dictionary<string, string> attr)
        {
            var arrayString = attr.Select(x => $"{x.Key}=\"{x.Value}\"");
            var attributes = string.Join(" ", arrayString);
            var action = routes["action"];
            // The "Index" action is left out so the URL ends at the controller, e.g. area "Admin",
            // controller "Users" gives "/Admin/Users".
            if (action.Equals("Index"))
                action = string.Empty;
            // TrimEnd removes the slash left behind by an empty action.
            var url = $"/{routes["area"]}/{routes["controller"]}/{action}".TrimEnd('/');

            return $"<a {attributes} href=\"{url}\"></a>";
        }
        #endregion

        /// <summary>
        /// Проверяет, разрешен ли данный пункт для данных ролей
        /// </summary>
        /// <param name="roles">Перечень ролей пользователя</param>
        public virtual bool IsAllowedByRole(string[] roles)
        {
            // Empty Roles means unrestricted; otherwise one shared role is enough, compared
            // case-insensitively.
            return !Roles.Any() || roles.Intersect(Roles, StringComparer.InvariantCultureIgnoreCase).Any();
        }

        /// <summary>
        /// Парсит узел
        /// </summary>
        /// <param name="element">Узел</param>
        public virtual void Parse(XElement element)
        {
            var attributes = GetAttributes(element);

            ParseAttributes(attributes);
        }

        /// <summary>
        /// Создает <see cref="NavigationItem"/> связанный с текущим модулем
        /// </summary>
        /// <param name="module">Текущий модуль</param>
        public NavigationItem(IModule module)
        {
            // Module must be set before Parse because resource and condition lookups go through
            // Module.Kernel.
            Module = module;
        }

        /// <summary>
        /// Проверяет: является ли модуль активным в настоящий момент
        /// </summary>
        public abstract bool IsActive(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection);

        /// <summary>
        /// Рендерит элемент меню
        /// </summary>
        /// <param name="context">Контекст представления</param>
        /// <param name="viewDataContainer">Контейнер представления</param>
        /// <param name="routeCollection">Коллекция маршрутов</param>
        /// <param name="roles">Перечень разрешенных ролей</param>
        public abstract void RenderLink(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection, string[] roles);
    }
}
