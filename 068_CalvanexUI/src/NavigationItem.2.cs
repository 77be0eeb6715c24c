/*
 * Base for configurable menu entries parsed from an XML element. Parse turns the element's
 * attributes into a name-to-value dictionary. ParseAttributes then fills Name, Priority, Text and
 * Roles through overridable Parse steps, each of which throws InvalidOperationException on a
 * missing or invalid required value. Subclasses supply IsActive and RenderLink, and
 * IsAllowedByRole filters entries against the user's roles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Calvanex.Core.Extensibility;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Reflection;
using JALNOTIX.Core;

namespace Calvanex.UI {
    /// <summary>
    /// Пункт навигации
    /// </summary>
    public abstract class NavigationItem : ICustomExtension {


        public NavigationItem(IModule module) {
            Module = module;
        }

        protected virtual IModule Module { get; private set; }

        /// <summary>
        /// Приоритет
        /// </summary>
        public int Priority { get; private set; }
        /// <summary>
        /// Имя
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Текст
        /// </summary>
        public string Text { get; private set; }
        /// <summary>
        /// Роли
        /// </summary>
        public string[] Roles { get; private set; }




        /// <summary>
        /// Keys are local names with namespaces dropped. Two attributes sharing a local name in
        /// different namespaces make ToDictionary throw.
        /// </summary>
        protected virtual IDictionary<string, string> GetAttributes(XElement element) {
            return element.Attributes().ToDictionary(k => k.Name.LocalName, v => v.Value);
        }

        /// <summary>
        /// Splits "Ns.Res.Title,Asm" into the type expression "Ns.Res, Asm" and the property name
        /// "Title". Without a comma it splits into "Ns.Res" and "Title".
        /// </summary>
        protected virtual string ResolveProperty(string text) {
            string[] textParts = text.Split(',');

            string _textToResolve = textParts.First();
            string[] _textParts = _textToResolve.Split('.');
            string namespaceExpression = string.Join(".", _textParts.Take(_textParts.Length-1));
            if(textParts.Length > 1)
                namespaceExpression += ", " + string.Join(",", textParts.Skip(1));
            string propertyExpression = _textParts.Last();
            // The type is looked up through the module kernel's resolver; an unknown type gives
            // null, which ParseText turns into an exception.
            Type type = Module.Kernel.Resolver.SeekType(namespaceExpression);
            if(type == null)
                return null;

            PropertyInfo property = type.GetProperty(propertyExpression, BindingFlags.Static | BindingFlags.Public);
            if(property == null)
                return null;

            // Reads a public static property; a value that is not a string makes the cast throw.
            return (string)property.GetValue(null, null);
        }

        protected virtual string ParseName(IDictionary<string, string> attributes) {
            string name;
            if(!attributes.TryGetValue("name", out name))
                throw new InvalidOperationException("name attribute is required");
            if(string.IsNullOrEmpty(name))
                throw new InvalidOperationException("text should be not empty");
            return name;
        }

        protected virtual int ParsePriority(IDictionary<string, string> attributes) {
            string priorityValue;
            int priority;
            // Priority is required and must parse as an integer; NavigationLinkGroup overrides
            // this for addToGroup nodes.
            if(!attributes.TryGetValue("priority", out priorityValue)
                || !Int32.TryParse(priorityValue, out priority)) {
                throw new InvalidOperationException("priority is missing or invalid");
            }
            return priority;
        }

        protected virtual string ParseText(IDictionary<string, string> attributes) {
            string text;
            // A text attribute takes precedence over resource. Resource is resolved as a static
            // property, and an empty or unresolved result throws with the resource value in the
            // message.
            if(!attributes.TryGetValue("text", out text)) {
                if(attributes.TryGetValue("resource", out text)) {
                    text = ResolveProperty(text);
                    if(string.IsNullOrEmpty(text))
                        throw new InvalidOperationException(string.Format("can't resolve property '{0}' for attribute 'resource'", attributes["resource"]));
                } else {
                    throw new InvalidOperationException("node should contain text or resource attribute");
                }
            }
            // An empty text attribute is rejected as well.
            if(string.IsNullOrEmpty(text))
                throw new InvalidOperationException("text should be not empty");
            return text;
        }

        protected virtual string[] ParseRoles(IDictionary<string, string> attributes) {
            string[] roles = new string[0];
            string rolesValue;
            if(attributes.TryGetValue("roles", out rolesValue))
                roles = rolesValue.Split(',').Select(p => p.Trim()).ToArray();
            return roles;
        }


        protected virtual void ParseAttributes(IDictionary<string, string> attributes) {
            // Subclass overrides of these steps may rely on state set before base.Parse.
            // NavigationLinkGroup sets NodeType first so its ParsePriority and ParseText can read
            // it.
            Name = ParseName(attributes);
            Priority = ParsePriority(attributes);
            Text = ParseText(attributes);
            Roles = ParseRoles(attributes);
        }

     

        public abstract bool IsActive(ViewContext context, IViewDataContainer viewDataContainer, System.Web.Routing.RouteCollection routeCollection);

        public abstract void RenderLink(ViewContext context, IViewDataContainer viewDataContainer, System.Web.Routing.RouteCollection routeCollection);

        /// <summary>
        /// Takes the Html helper from a view page, user control or master page; any other container
        /// yields null.
        /// </summary>
        protected virtual HtmlHelper GetHtmlHelper(IViewDataContainer viewDataContainer) {
            if(viewDataContainer is ViewPage) {
                return ((ViewPage)viewDataContainer).Html;
            }
            if(viewDataContainer is ViewUserControl) {
                return ((ViewUserControl)viewDataContainer).Html;
            }
            if(viewDataContainer is ViewMasterPage) {
                return ((ViewMasterPage)viewDataContainer).Html;
            }
            return null;
         }

        /// <summary>
        /// Допустим-ли элемент навигации при имеющихся ролях
        /// </summary>
        public virtual bool IsAllowedByRole(string[] roles) {

            // An item with no roles is allowed for everyone. Otherwise at least one role must
            // match, ignoring case: Roles ["Admin"] and user roles ["admin"] are allowed.
            if(Roles.Any() && !Roles.Intersect(roles, StringComparer.InvariantCultureIgnoreCase).Any())
                return false;

            return true;
        }

        public virtual void Parse(XElement element) {
            var attributes = GetAttributes(element);
            ParseAttributes(attributes);
        }
    }
}
