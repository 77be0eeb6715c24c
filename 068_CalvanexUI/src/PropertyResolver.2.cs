/*
 * Tries to replace a text with the value of a public static string property when the text looks
 * like a dotted property path, optionally followed by a comma and an assembly part.
 * MayBeI18NProperty screens the text. TryResolveI18NProperty then splits it the same way as
 * NavigationItem.ResolveProperty, finds the type through the module kernel's resolver, and
 * overwrites text only on success.
 */
using System;
using System.Linq;

using JALNOTIX.Core;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Calvanex.UI {
    public class  PropertyResolver {



        private static Regex _testPropertyExpression = new Regex(@"([a-zA-Z_]+[0-9a-zA-Z_]+\.?)+");

        protected virtual bool MayBeI18NProperty(string text) {
            if(string.IsNullOrEmpty(text))
                return false;

            string testText = text.Split(',').First();
            string matched = _testPropertyExpression.Match(testText).ToString();
            // The whole part before the first comma must match the pattern, so plain text such as
            // "Save changes" is rejected by its space.
            if(!matched.Equals(testText))
                return false;

            // At least two dots are required: "Ns.Res.Title" passes, while "Res.Title" fails.
            return testText.Length - testText.Replace(".", "").Length > 1;
        }

        public virtual bool TryResolveI18NProperty(ref string text, IModule extender) {
            if(!MayBeI18NProperty(text))
                return false;

            string[] textParts = text.Split(',');

            string _textToResolve = textParts.First();
            string[] _textParts = _textToResolve.Split('.');
            string namespaceExpression = string.Join(".", _textParts.Take(_textParts.Length-1));
            if(textParts.Length > 1)
                namespaceExpression += ", " + string.Join(",", textParts.Skip(1));
            string propertyExpression = _textParts.Last();
            Type type = extender.Kernel.Resolver.SeekType(namespaceExpression);
            if(type == null)
                return false;

            PropertyInfo property = type.GetProperty(propertyExpression, BindingFlags.Static | BindingFlags.Public);
            if(property == null)
                return false;

            // The as-cast gives null for a value that is not a string. That case, like an empty
            // value, returns false and leaves text unchanged.
            string newText = property.GetValue(null, null) as string;
            if(string.IsNullOrEmpty(newText))
                return false;

            text = newText;
            return true;
        }
    }
}
