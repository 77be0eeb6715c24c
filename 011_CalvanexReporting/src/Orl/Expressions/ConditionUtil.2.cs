/*
 * Rewrites a textual condition so that Dynamic LINQ can evaluate it with positional parameters.
 * Each reference of the form "@Var.Path", "$Name" or "alias.Path" is resolved to a value, appended
 * to the caller's args list, and replaced in the text by "@n", where n is that value's index. Dots
 * inside double-quoted literals are escaped before matching and restored afterwards, so quoted
 * text such as "a.b" is not taken for an alias reference. The reflection helpers walk property
 * chains on values or, when a variable is null, on declared types. Example: with alias "x" omitted
 * and Variables["Period"] set, "@Period.Start < x.Date" becomes "@0 < Date" and args gains
 * Period.Start.
 */
using Calvanex.Core.Mvc;
using JALNOTIX.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Calvanex.Reporting.Orl.Expressions
{
    public static class ConditionUtil
    {
        static Regex _replaceParamRegex;
        static Regex _escapeQuotedDot;

        #region Static ctor

        static ConditionUtil()
        {
            // Groups: prefix is "@", "$" or a word followed by a dot; name is the dotted path
            // after it; mod is an optional "#Word" suffix naming a modification.
            _replaceParamRegex = new Regex(@"(?<prefix>@|\$|\w+\.)(?<name>[\w_\.]+)(?<mod>\#\w+)?");
            // Matches a whole double-quoted literal, allowing backslash-escaped characters inside
            // it.
            _escapeQuotedDot = new Regex(@"""[^""\\]*(?:\\.[^""\\]*)*""");
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Only a DateTime with the modification "EndOfDay" (any case) changes: a value at midnight
        /// becomes 23:59:59 of the same day, dropping milliseconds.
        /// </summary>
        private static object ApplyModification(object value, string modificationName)
        {
            if (value == null)
                return null;

            // Non-DateTime values, a blank modification and unknown modification names all pass
            // through unchanged.
            if (value.GetType() != typeof(DateTime) || String.IsNullOrWhiteSpace(modificationName))
                return value;

            if (modificationName.Equals("EndOfDay", StringComparison.OrdinalIgnoreCase))
            {
                var dtVal = (DateTime)value;
                return new DateTime(dtVal.Year, dtVal.Month, dtVal.Day, 23, 59, 59);
            }

            return value;
        }

        /// <summary>
        /// Walks the property path one name at a time; an empty path returns the value itself, a
        /// null midway returns null, and a missing public property throws.
        /// </summary>
        public static object ResolveFields(object value, string[] fields)
        {
            if (value == null)
                return null;

            foreach (var c in fields)
            {
                var prop = value.GetType().GetProperty(c, Types.PublicInstanceProperty);
                if (prop == null)
                    throw new InvalidOperationException("Undeclared property " + c);

                value = prop.GetValue(value, null);
                if (value == null)
                    break;
            }

            return value;
        }

        /// <summary>
        /// Same walk over declared property types, used when there is no value to reflect on;
        /// unlike ResolveFields it never stops early.
        /// </summary>
        public static Type ResolveFieldType(Type type, string[] fields)
        {
            if (type == null)
                return null;

            foreach (var c in fields)
            {
                var prop = type.GetProperty(c, Types.PublicInstanceProperty);
                if (prop == null)
                    throw new InvalidOperationException("Undeclared property " + c);

                type = prop.PropertyType;
            }

            return type;
        }

        /// <summary>
        /// Returns the text that replaces one regex match, adding any resolved value to args.
        /// </summary>
        private static string ReplaceReferences(Match m, ExecutionContext ctx, string alias, IList<object> args)
        {
            var prefix = Convert.ToString(m.Groups["prefix"]);
            var name = Convert.ToString(m.Groups["name"]);
            var modName = Convert.ToString(m.Groups["mod"]).TrimStart('#');

            if (String.IsNullOrEmpty(prefix) || String.IsNullOrEmpty(name))
                return m.ToString();

            object variable = null;

            if (prefix.Equals("@"))
            {
                // The first segment is the variable name; the remaining segments form the property
                // path.
                var chunks = name.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                if (!ctx.Variables.TryGetValue(chunks[0], out variable))
                    throw new InvalidOperationException("Undeclared variable " + name);

                // A variable present but null is typed through its declaration: value types get
                // their default, reference types get the NullValue marker, which IfStatement and
                // ForeachStep check for.
                if (variable == null)
                {
                    // try resolve as declarated variable
                    var declaration = ctx.OrlDom.Variables.FirstOrDefault(v => v.Name.Equals(chunks[0]));
                    if (declaration == null)
                        throw new InvalidOperationException("Undeclared variable " + name);

                    var type = ResolveFieldType(declaration.Type, chunks.Skip(1).ToArray());
                    variable = type.IsValueType ? Activator.CreateInstance(type) : new NullValue(); 
                }
                else
                {
                    variable = ResolveFields(variable, chunks.Skip(1).ToArray());
                }

                // The marker carries no date, so modifications are applied only to real values.
                if (!(variable is NullValue))
                    variable = ApplyModification(variable, modName);
            }
            else if (prefix.Equals("$"))
            {
                // Goes through the context cache, so "$Count" advances the current scope's counter
                // on every match.
                variable = ctx.GetConstant(name);
                variable = ApplyModification(variable, modName);
            }
            else if (prefix.EndsWith(".")) // r.ByTeam.Item
            {
                prefix = prefix.TrimEnd('.');
                // The alias of the collection being filtered becomes a bare member name, because
                // the Dynamic LINQ lambda's parameter is the element itself; any "#mod" suffix is
                // dropped here.
                if (prefix.Equals(alias)) // skip alias. as it is in current context
                    return name;

                // Any other alias must be an outer iterator already in the current scope.
                if (!ctx.Iterators.TryGetValue(prefix, out variable))
                    throw new InvalidOperationException("Undeclared iterator " + prefix);

                var chunks = name.Split('.');
                variable = ResolveFields(variable, chunks);
                variable = ApplyModification(variable, modName);
            }

            // A null result keeps the reference as written; the original prefix group is used so
            // "x." keeps its dot.
            if (variable == null)
                return Convert.ToString(m.Groups["prefix"]) + name;

            args.Add(variable);
            // Example: if args already holds two values, this value is added at index 2 and the
            // text becomes "@2".
            return "@" + (args.Count - 1).ToString();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns null for a blank condition; otherwise args receives the values in the order
        /// their references appear.
        /// </summary>
        public static string PrepareCondition(ExecutionContext ctx, string condition, string omitAlias, IList<object> args)
        {
            if (String.IsNullOrWhiteSpace(condition))
                return null;

            // Inserts a backslash before each dot inside quotes so the "word." prefix cannot match
            // there.
            var escapedQuoted = _escapeQuotedDot.Replace(condition, m => m.ToString().Replace(".", "\\."));
            var replaced = _replaceParamRegex.Replace(escapedQuoted, m => ReplaceReferences(m, ctx, omitAlias, args));
            // Restores the dots escaped before the reference pass.
            var escapedQuoted2 = _escapeQuotedDot.Replace(replaced, m => m.ToString().Replace("\\.", "."));

            return escapedQuoted2;
        }

        #endregion
    }
}
