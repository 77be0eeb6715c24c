/*
 * Replaces text that names a public static string property with that property's value. The text
 * names the type and the property, and may add an assembly qualifier after a comma.
 */
using System.Text.RegularExpressions;
using System.Linq;
using System.Reflection;

namespace Calvanex.UI
{
    public class PropertyResolver
    {
        /// <summary>
        /// Matches dotted identifiers. Each segment needs at least two characters, and the first
        /// character may not be a digit.
        /// </summary>
        private static Regex _testPropertyExpression = new Regex(@"([a-zA-Z_]+[0-9a-zA-Z_]+\.?)+");

        protected virtual bool MayBeI18NProperty(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            // Only the part before the first comma is checked. It must match the pattern in full
            // and contain at least two dots, so "App.Res.Title" passes and "Res.Title" does not.
            var requiredPart = text.Split(',').First();
            var match = _testPropertyExpression.Match(requiredPart).ToString();
            if (!match.Equals(requiredPart))
                return false;
            return requiredPart.Length - requiredPart.Replace(".", "").Length > 1;
        }
        
        public virtual bool TryResolveI18NProperty(ref string text, JALNOTIX.Core.IModule extender)
        {
            if (!MayBeI18NProperty(text))
                return false;
            var parts = text.Split(',');
            var actualPart = parts.First();
            var propertyNames = actualPart.Split('.');
            // For "App.Res.Title,AppAsm", the type name becomes "App.Res, AppAsm" and the property
            // name becomes "Title".
            var typeName = string.Join(".", propertyNames.Take(propertyNames.Length - 1));
            if (parts.Length > 1)
                typeName = typeName + ", " + string.Join(",", parts.Skip(1));
            var propName = propertyNames.Last();
            // On every false return, text is left as it was.
            var type = extender.Kernel.Resolver.SeekType(typeName);
            if (type == null)
                return false;
            var prop = type.GetProperty(propName,
                BindingFlags.Static | BindingFlags.Public);
            if (prop == null)
                return false;
            // A property that is not a string, or that holds null or an empty string, leaves text
            // unchanged.
            var value = prop.GetValue(null, null) as string;
            if (string.IsNullOrEmpty(value))
                return false;
            text = value;
            return true;
        }
    }
}
