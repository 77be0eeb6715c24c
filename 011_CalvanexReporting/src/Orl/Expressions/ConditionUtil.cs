/*
 * Turns condition text from a report template into a Dynamic LINQ expression whose values travel
 * as numbered parameters. PrepareCondition protects dots inside quoted strings, then hands each
 * reference matched by _replaceParamRegex to ReplaceReferences. That method looks the reference up
 * in the execution context ("@" for variables, "$" for constants, "alias." for iterators), applies
 * an optional "#" modifier, appends the value to the shared args list and puts "@index" in its
 * place. An "#Any(...)" modifier instead expands, through ApplyLinqModification, into one
 * OR-joined clause per collection item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using JALNOTIX.Core;
using ServiceStack.Text;

namespace Calvanex.Reporting.Orl.Expressions
{
    public static class ConditionUtil
    {
        static ConditionUtil()
        {
            // A reference is a prefix ("@", "$" or a word with a trailing dot), a dotted name, an
            // optional "#" modifier and an optional parenthesised argument; the lazy "\(.*?\)"
            // stops at the first closing parenthesis.
            _replaceParamRegex = new Regex(@"(?<prefix>@|\$|\w+\.)(?<name>[\w_\.]+)(?<mod>#\w+)?(?<expression>\0|\(.*?\))?");
            _escapeQuotedDot = new Regex(@"""[^""\\]*(?:\\.[^""\\]*)*""");
            // Iterator names for "Any" must consist of ASCII letters only, so "x" passes and "x1"
            // fails.
            _iteratorRegexp = new Regex("^[a-zA-Z]+$");
        }
        private static Regex _replaceParamRegex;
        private static Regex _escapeQuotedDot;
        private static Regex _iteratorRegexp;

        private static string[] _linqOperations = new[] { "Any" };

        private static string ApplyLinqModification(object value, string modificationName, string expression, string externalAlias, IList<object> args, ExecutionContext ctx)
        {
            string result = string.Empty;

            // A non-enumerable value is treated as a one-item set; a null value stays null, and
            // the method then returns an empty string.
            IEnumerable valueSet = value as IEnumerable;
            if (valueSet == null && value != null)
                valueSet = new[] { value };

            if (!string.IsNullOrWhiteSpace(modificationName) &&
                modificationName.Equals("Any", StringComparison.OrdinalIgnoreCase) &&
                !string.IsNullOrWhiteSpace(expression) &&
                valueSet != null &&
                args != null &&
                ctx != null
            )
            {
                // The argument has the shape "iterator|query": for example, "@list#Any(x|x.Code
                // === 5)" reaches here with expression "x|x.Code === 5".
                var parts = expression.Split('|').ToList();
                if (parts.Count() != 2) throw new InvalidOperationException("The number of parameters of 'Any' operation must be two");
                if (parts.Any(String.IsNullOrWhiteSpace)) throw new InvalidOperationException("Parameter of 'Any' operation is empty");
                var alias = parts[0].Trim();
                if (!_iteratorRegexp.Match(alias).Success) throw new InvalidOperationException("Incorrect iterator name of 'Any' operation");
                var queryExpression = parts[1].Trim();
                if (String.IsNullOrWhiteSpace(queryExpression)) throw new InvalidOperationException("Incorrect query expression of 'Any' operation");

                var conditionParts = new Collection<string>();

                foreach (var valueItem in valueSet)
                {
                    var part = _replaceParamRegex.Replace(queryExpression, (m) =>
                    {
                        var prefix = Convert.ToString(m.Groups["prefix"]);
                        var name = Convert.ToString(m.Groups["name"]);

                        // References on the outer alias are left as bare member names by
                        // ReplaceReferences; every other reference, whatever its prefix, is read
                        // by name from the current item.
                        if (!string.IsNullOrWhiteSpace(externalAlias) && prefix.EndsWith(".") && prefix.TrimEnd('.') == externalAlias)
                            return ReplaceReferences(m, ctx, externalAlias, args);
                        else
                        {
                            var newValue = ResolveFields(valueItem, name.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries));
                            if (newValue == null)
                                return prefix + name;
                            args.Add(newValue);

                            return string.Format("@{0}", args.Count - 1);
                        }
                    });

                    // For example, "@0 === 5" becomes "@0.Equals(5)".
                    if (part.Contains("==="))
                        part = part.Replace(" === ", ".Equals(") + ")";

                    conditionParts.Add("(" + part + ")");
                }

                // With two items and args empty, the result is "((@0.Equals(5)) OR
                // (@1.Equals(5)))"; an empty set yields "()".
                result += "(" + string.Join(" OR ", conditionParts) + ")";
            }

            return result;
        }

        /// <summary>
        /// Only "EndOfDay" on a DateTime changes the value: 08:30 on some day becomes 23:59:59 of
        /// that day, with zero milliseconds and unspecified Kind. Every other value or modifier
        /// passes through unchanged.
        /// </summary>
        private static object ApplyCommonModification(object value, string modificationName)
        {
            if (value == null) return null;
            if (value.GetType() != typeof(DateTime) || string.IsNullOrWhiteSpace(modificationName)) return value;
            else if (modificationName.Equals("EndOfDay", StringComparison.OrdinalIgnoreCase))
            {
                var dateTimeValue = (DateTime)value;
                return new DateTime(dateTimeValue.Year, dateTimeValue.Month, dateTimeValue.Day, 23, 59, 59);
            }
            else
                return value;
        }

        /// <summary>
        /// Follows a property path on a live object, such as ["Employee","Name"]. A missing
        /// property throws, the first null along the way ends the walk with null, and an empty path
        /// returns the value itself.
        /// </summary>
        public static object ResolveFields(object value, string[] fields)
        {
            if (value == null)
                return null;
            foreach (string part in fields)
            {
                var property = value.GetType().GetProperty(part, Types.PublicInstanceProperty);
                if (property == null)
                    throw new InvalidOperationException("Undeclared property " + part);
                value = property.GetValue(value, null);
                if (value == null)
                {
                    break;
                }
            }
            return value;
        }

        /// <summary>
        /// Performs the same walk over declared property types, so it needs no instance, and it
        /// does not stop early on null.
        /// </summary>
        public static Type ResolveFieldType(Type type, string[] fields)
        {
            if (type == null) return null;
            foreach (string part in fields)
            {
                var property = type.GetProperty(part, Types.PublicInstanceProperty);
                if (property == null)
                    throw new InvalidOperationException("Undeclared property " + part);
                type = property.PropertyType;
            }
            return type;
        }

        private static string ReplaceReferences(Match m, ExecutionContext ctx, string alias, IList<object> args)
        {
            string prefix = Convert.ToString(m.Groups["prefix"]);
            string name = Convert.ToString(m.Groups["name"]);
            string modificationName = Convert.ToString(m.Groups["mod"]).TrimStart('#');
            var expression = Convert.ToString(m.Groups["expression"]).TrimStart('(').TrimEnd(')');

            if (string.IsNullOrEmpty(prefix) || string.IsNullOrEmpty(name)) return m.ToString();

            object value = null;
            if (prefix.Equals("@"))
            {
                // For "@emp.Name" the variable is "emp" and "Name" is resolved on its value; an
                // unknown variable throws.
                var parts = name.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                if (!ctx.Variables.TryGetValue(parts[0], out value))
                    throw new InvalidOperationException("Undeclared variable " + name);

                // A null variable gets a default instead, chosen by the declared type along the
                // path: a value type yields its default, such as 0, and a reference type yields
                // NullValue, which makes IfStatement skip the condition.
                if (value == null)
                {
                    var declaration = ctx.OrlDom.Variables.FirstOrDefault(v => v.Name.Equals(parts[0]));
                    if (declaration == null)
                        throw new InvalidOperationException("Undeclared variable " + name);

                    Type type = ResolveFieldType(declaration.Type, parts.Skip(1).ToArray());
                    value = type.IsValueType ? Activator.CreateInstance(type) : new NullValue();
                }
                else
                {
                    value = ResolveFields(value, parts.Skip(1).ToArray());
                }

                // A NullValue skips modification and is added to args as is. A modifier listed in
                // _linqOperations returns the expanded clause without adding this value to args.
                if (!(value is NullValue))
                    if (string.IsNullOrWhiteSpace(modificationName) || !_linqOperations.Contains(modificationName))
                        value = ApplyCommonModification(value, modificationName);
                    else
                        return ApplyLinqModification(value, modificationName, expression, alias, args, ctx);
            }
            else if (prefix.Equals("$"))
            {
                value = ctx.GetConstant(name);
                value = ApplyCommonModification(value, modificationName);
            }
            else if (prefix.EndsWith("."))
            {
                prefix = prefix.TrimEnd('.');
                // References on the omitted alias are left as bare member names in the resulting
                // expression.
                if (prefix.Equals(alias)) return name;

                if (!ctx.Iterators.TryGetValue(prefix, out value))
                    throw new InvalidOperationException("Undeclared iterator " + prefix);
                string[] parts = name.Split('.');

                value = ResolveFields(value, parts);
                value = ApplyCommonModification(value, modificationName);
            }

            if (value == null) return Convert.ToString(m.Groups["prefix"]) + name;
            args.Add(value);
            return string.Format("@{0}", args.Count - 1);
        }


        public static string PrepareCondition(ExecutionContext ctx, string condition, string omitAlias, IList<object> args)
        {
            if (string.IsNullOrWhiteSpace(condition))
                return null;

            // Dots inside quoted literals are escaped to "\." first, so text such as "a.b" in
            // quotes cannot match the "word." prefix; the escape is undone after the references
            // are replaced.
            var conditionPart = _escapeQuotedDot.Replace(condition, m => m.ToString().Replace(".", @"\."));
            var replaceResult = _replaceParamRegex.Replace(conditionPart, (Match m) => ReplaceReferences(m, ctx, omitAlias, args));
            conditionPart = _escapeQuotedDot.Replace(replaceResult, m => m.ToString().Replace(@"\.", "."));

            return conditionPart;
        }
    }
}
