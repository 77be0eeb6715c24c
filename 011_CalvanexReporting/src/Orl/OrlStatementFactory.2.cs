/*
 * Turns each cell of a spreadsheet template row into a statement object by parsing a bracketed
 * directive in the cell text, such as [value(@Name)] or [foreach(Type|alias)]. CreateRow wraps a
 * lazy iterator, so cells are parsed only when a row's statements are first read. As a side effect
 * the parsing context's foreach depth changes: foreach raises it and end lowers it. That depth
 * gates what is accepted: declare and transform only outside loops, and owner.field references
 * only inside them. Text that is blank, not a directive, unknown or rejected by a builder becomes
 * a constant cell statement, so each cell yields exactly one statement.
 */
using Calvanex.Reporting.Orl.Expressions;
using JALNOTIX.Core.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.Entities;


namespace Calvanex.Reporting.Orl
{
    public class OrlStatementFactory
    {
        #region Private fields
        private const string TemporaryOrReplacement = "@#TemporaryOrReplacement#@";

        private static Regex _statementRegex;
        private static Regex _variableNameRegex;
        private static Regex _constantNameRegex;
        private static IDictionary<string, Type> _variableTypes;
        private static IDictionary<string, Type> _entityTypes;

        static OrlStatementFactory() {
            // Matches a whole directive in square brackets: a word name, an optional parenthesized
            // argument list without nested parentheses, and an optional condition after a colon.
            // "[foreach(T|a): x]" gives name foreach, args "(T|a)" and condition ": x".
            _statementRegex = new Regex(
                @"^\[\s*(?<name>\w+)\s*(?<args>\([^()]*\))?\s*(?<condition>:\s*.*)?\s*\]$",
                RegexOptions.Compiled);
            // A variable reference may contain dots, so @Commission.Name is a single variable
            // name; constant names may not.
            _variableNameRegex = new Regex(@"^@(?<name>[\w_\.]+)$", RegexOptions.Compiled);
            _constantNameRegex = new Regex(@"^\$(?<name>[\w_]+)$", RegexOptions.Compiled);


            // Entity types are the IEntity types in the learning-center domain assembly under that
            // namespace, keyed by simple name without regard to case; two types with the same
            // simple name would make ToDictionary throw when the class is first used.
            var entities = typeof(LearningCenterSchemaInitializer).Assembly.GetTypes().Where(
                t => t.FullName.StartsWith("Calvanex.Domain.LearningCenter.") && typeof(IEntity).IsAssignableFrom(t)).Select(
                    t => new { Name = t.Name, Type = t });
            _entityTypes = entities.ToDictionary(k => k.Name, v => v.Type, StringComparer.OrdinalIgnoreCase);

            // Each entity also gets a "Name[]" key that maps to ICollection<Entity>, so a
            // declaration of type Attempt[] binds a collection of loaded entities.
            var collections = entities.Concat(entities.Select(o => new
                                             {
                                                 Name = o.Name + "[]",
                                                 Type = typeof(ICollection<>).MakeGenericType(o.Type)
                                             })).ToDictionary(k => k.Name, v=>v.Type);
            // Copied into a case-insensitive dictionary and extended with four primitive names, so
            // "INT" or "datetime" also resolve.
            var variableTypes = new Dictionary<string, Type>(collections, StringComparer.OrdinalIgnoreCase);
              variableTypes.Add("DateTime", typeof(DateTime));
              variableTypes.Add("int", typeof(int));
              variableTypes.Add("string", typeof(string));
              variableTypes.Add("double", typeof(double));
              _variableTypes = variableTypes;
        }

        private string GetVariableName(string arguments) {
            var match = _variableNameRegex.Match(arguments);
            var name = Convert.ToString(match.Groups["name"]);
            return string.IsNullOrEmpty(name) == false ? name : null;
        }

        private string GetConstantName(string arguments) {
            var match = _constantNameRegex.Match(arguments);
            var name = Convert.ToString(match.Groups["name"]);
            return string.IsNullOrEmpty(name) == false ? name : null;
        }

        /// <summary>
        /// Joins only the direct text nodes of the cell's Data element and trims the result; a
        /// missing Data element or one without text yields null, and text inside nested child
        /// elements is ignored.
        /// </summary>
        private string GetValue(XElement cell) {
            var data = cell.Element(XName.Get("Data", "urn:schemas-microsoft-com:office:spreadsheet"));
            if (data == null) return null;
            var texts = data.Nodes().Where(n => n.NodeType == System.Xml.XmlNodeType.Text).Cast<XText>().ToList();
            if (texts.Count == 0) return null;
            return string.Concat(texts.Select(t => t.Value)).Trim();
        }

        /// <summary>
        /// Fails only when the text does not match the directive pattern. On success, args is the
        /// text inside the parentheses or empty, and condition is the text after the colon, leading
        /// spaces kept, or null when absent.
        /// </summary>
        private bool TryParseStatementParts(string text, out string name, out string args, out string condition) {
            string temp, _condition = null;
            condition = _condition;
            args = temp = _condition;
            name = temp = _condition;

            var match = _statementRegex.Match(text);
            var statementName = Convert.ToString(match.Groups["name"]);
            if (string.IsNullOrEmpty(statementName) == false) name = statementName;
            if (name == null) return false;
            var statementArgs = Convert.ToString(match.Groups["args"]);
            if (string.IsNullOrEmpty(statementArgs) == false) args = statementArgs.Trim('(', ')');
            else args = string.Empty;
            var statementCondition = Convert.ToString(match.Groups["condition"]);
            if (string.IsNullOrEmpty(statementCondition) == false) condition = statementCondition.TrimStart(':');
            return true;
        }

        /// <summary>
        /// Arguments are "source|alias" with empty parts dropped, and fewer than two parts leaves
        /// the row's first cell constant. An entity name as the source gives a type reference;
        /// otherwise the source is parsed as a value, and a $constant source is rejected. Each
        /// accepted loop stores the depth after raising it: with Attempt a known entity,
        /// "Attempt|a" at top level loops over that type as a with depth 1.
        /// </summary>
        private OrlStatement CreateForeachStatement(OrlParsingContext ctx, XElement row, string arguments, string condition) {
            var parts = arguments.Split(new []{'|'}, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
                return CreateConstantCellStatement(row.Elements(XName.Get("Cell", "urn:schemas-microsoft-com:office:spreadsheet")).First());

            OrlExpression inExpression = null;
            Type entityType;
            if (_entityTypes.TryGetValue(parts[0], out entityType))
                inExpression = new TypeReferenceExpression(entityType);
            if (inExpression == null) {
                inExpression = CreateValueExpression(parts[0]);
                if (inExpression is ConstantExpression) 
                    return CreateConstantCellStatement(row.Elements(XName.Get("Cell", "urn:schemas-microsoft-com:office:spreadsheet")).First());
            }
            // A blank condition becomes null, so the statement sees either a real condition or
            // none.
            if (string.IsNullOrWhiteSpace(condition))  condition = null;
            return new ForeachStatement(row, inExpression, parts[1], condition, ++ctx.ForeachCount);
        }

        private OrlStatement CreateValueStatement(XElement cell, string arguments) {
            var exp = CreateValueExpression(arguments);
            if (exp == null)
                return CreateConstantCellStatement(cell);
            return new ValueStatement(cell, exp);
        }

        private OrlStatement CreateIfStatement(OrlParsingContext ctx, XElement cell, string arguments) {
            var p1 = arguments.LastIndexOf('|');
            if (p1 == -1)
                return new ConstantCellStatement(cell);

            var rh = arguments.Substring(p1 + 1);
            var rh_expression = CreateValueExpression(rh);

            // A field reference such as a.b is accepted only inside a loop, and an operand that
            // parses to no expression leaves the cell constant.
            if ((ctx.ForeachCount == 0 && rh_expression is FieldReferenceExpression) || rh_expression == null)
                return CreateConstantCellStatement(cell);

            var p2 = arguments.Substring(0, p1).LastIndexOf('|');
            if (p2 == -1)
                return new ConstantCellStatement(cell);

            var lh = arguments.Substring(p2 + 1, p1 - p2-1);
            var lh_expression = CreateValueExpression(lh);

            if ((ctx.ForeachCount == 0 && lh_expression is FieldReferenceExpression) || lh_expression == null)
                return CreateConstantCellStatement(cell);

 
            var op = arguments.Substring(0, p2);

            return new IfStatement(cell, op, lh_expression, rh_expression);
            
        }

        private OrlStatement CreateDateStatement(XElement cell, string arguments) {
            var exp = CreateValueExpression(arguments);
            if (exp == null)
                return CreateConstantCellStatement(cell);
            return new DateStatement(cell, exp);
        }

        /// <summary>
        /// The end statement takes the depth before the decrement, which matches the number stored
        /// by its foreach: after one foreach the depth is 1, end gets 1 and the depth returns to 0.
        /// </summary>
        private OrlStatement CreateEndStatement(OrlParsingContext ctx, XElement cell) {
            var stm = new EndStatement(cell, ctx.ForeachCount--);
            if (ctx.ForeachCount < 0)
                ctx.ForeachCount = 0;
            return stm;
        }

        private OrlExpression CreateValueExpression(string arguments) {
            var variableName = GetVariableName(arguments);
            if (variableName != null)
                return new VariableReferenceExpression(variableName);
            var constantName = GetConstantName(arguments);
            if (constantName != null)
                return new ConstantExpression(constantName);
            // Trim removes every leading and trailing quote, not just one on each side.
            if (arguments.StartsWith("'") && arguments.EndsWith("'"))
                return new PrimitiveExpression(arguments.Trim('\''));
            double d;
            if (double.TryParse(arguments, out d)) return new PrimitiveExpression(d);
            int i;
            if (int.TryParse(arguments, out i)) return new PrimitiveExpression(i);
            
            DateTime date;
            if (DateTime.TryParseExact(arguments, "dd.MM.yyyy", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out date))
                return new PrimitiveExpression(date);

            var pointPosition = arguments.IndexOf(".");
            if (pointPosition == -1)
                return null;
            return new FieldReferenceExpression(arguments.Substring(0, pointPosition), arguments.Substring(pointPosition + 1));
        }

       /// <summary>
       /// Splits on every |. A field reference outside a loop leaves the whole cell constant, while
       /// an argument that parses to nothing is kept as a null entry.
       /// </summary>
       private OrlStatement CreateJoinStatement (OrlParsingContext ctx, XElement cell, string args) {
           List<OrlExpression> arguments = new List<OrlExpression>();
           var parts = args.Split('|');
           
           foreach(var arg in parts) {
                var exp_argument = CreateValueExpression(arg);
                if ((ctx.ForeachCount == 0 && exp_argument is FieldReferenceExpression))
                return CreateConstantCellStatement(cell);

                arguments.Add(exp_argument);
           }

           return new JoinStatement(arguments, cell);
       }

       /// <summary>
       /// Same parsing and depth rule as join, but builds a format statement.
       /// </summary>
       private OrlStatement CreateFormatStatement (OrlParsingContext ctx, XElement cell, string args) {
           List<OrlExpression> arguments = new List<OrlExpression>();
           var parts = args.Split('|');
           
           foreach(var arg in parts) {
                var exp_argument = CreateValueExpression(arg);
                if ((ctx.ForeachCount == 0 && exp_argument is FieldReferenceExpression))
                return CreateConstantCellStatement(cell);

                arguments.Add(exp_argument);
           }

            return new FormatStatement(arguments, cell);                 
       }

       /// <summary>
       /// Requires exactly three parts after the || substitution; the first and third become
       /// literal text primitives with their quotes trimmed, and the middle one is parsed as a
       /// value.
       /// </summary>
       private OrlStatement CreateReplaceStatement (OrlParsingContext ctx, XElement cell, string args) {
        
           var parts = args.Replace("||", TemporaryOrReplacement).Split('|').Select(a => a.Replace(TemporaryOrReplacement,"|")).ToArray();

           if (parts.Length != 3)
               return CreateConstantCellStatement(cell);
               
           // A part is turned away only when it neither starts nor ends with a quote.
           if (!parts[0].StartsWith("'") && !parts[0].EndsWith("'"))
               return CreateConstantCellStatement(cell);

           if (!parts[2].StartsWith("'") && !parts[2].EndsWith("'"))
               return CreateConstantCellStatement(cell);
           
           var first_argument = new PrimitiveExpression(parts[0].Trim('\''));
           var second_argument = CreateValueExpression(parts[1]);
           var third_argument = new PrimitiveExpression(parts[2].Trim('\''));
           
           return new ReplaceStatement(first_argument, second_argument, third_argument, cell);
       }
       

       /// <summary>
       /// Looks up the full type name only in this reporting assembly, and an unknown name leaves
       /// the cell constant; whether the type is a transformer is checked only when Execute creates
       /// it.
       /// </summary>
       private OrlStatement CreateTransformModelStatement(XElement cell, string arguments) {
            var type = (typeof(OrlStatementFactory).Assembly.GetType(arguments));
            if (type == null)
                return CreateConstantCellStatement(cell);
            return new TransformModelStatement(cell, type);
        }

        private OrlStatement CreateVariableDeclarationStatement(XElement cell, string arguments) {
            var parts = arguments.Split(new [] {'|'}, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 3)
                return CreateConstantCellStatement(cell);

            var variableName = GetVariableName(parts[0].Trim());
            if (variableName == null)
               return CreateConstantCellStatement(cell);

            Type variableType;
            if (_variableTypes.TryGetValue(parts[1].Replace(" ",""), out variableType) == false)
                return CreateConstantCellStatement(cell);

            OrlExpression requestType = null;
            OrlExpression defaultValue = null;

            if (parts.Length == 4)
            {
                requestType = CreateValueExpression(parts[2]);
                if (requestType is VariableReferenceExpression || requestType is FieldReferenceExpression)
                    requestType = null;

                defaultValue = CreateValueExpression(parts[3]);
                if (defaultValue is VariableReferenceExpression || defaultValue is FieldReferenceExpression)
                    defaultValue = null;
            }
            else
            {
                defaultValue = CreateValueExpression(parts[2]);
            }
            
            if (defaultValue == null)
                return CreateConstantCellStatement(cell);
            return new VariableDeclarationStatement(cell, variableName, variableType, requestType, defaultValue);
        }

        private OrlStatement CreateConstantCellStatement(XElement cell) {
            return new ConstantCellStatement(cell);
        }

        /// <summary>
        /// Yields one statement per cell, in cell order, and parses on demand. Index counts only
        /// cells that parsed as directives, because blank or plain cells continue before the
        /// increment. A foreach is therefore honored only when no earlier cell in the row held a
        /// directive.
        /// </summary>
        private IEnumerable<OrlStatement> CreateStatements(XElement row, OrlParsingContext ctx) {
            var cells = row.Elements(XName.Get("Cell", "urn:schemas-microsoft-com:office:spreadsheet"));
            var index = 0;
            foreach (var cell in cells) {
                var text = GetValue(cell);

                string name;
                string args;
                string condition;
                if (string.IsNullOrWhiteSpace(text) || TryParseStatementParts(text, out name, out args, out condition) == false) {
                    yield return CreateConstantCellStatement(cell);
                    continue;
                }
                switch (name) {
                    case "foreach":
                        var foreachStatement = index == 0 ? CreateForeachStatement(ctx, row, args, condition) : CreateConstantCellStatement(cell);
                        yield return foreachStatement;
                        break;
                    case "end":
                        // An end outside any loop is kept as text; inside a loop, it closes the
                        // innermost one.
                        yield return ctx.ForeachCount > 0 ? CreateEndStatement(ctx, cell) : CreateConstantCellStatement(cell);
                        break;
                    case "value":
                        // Outside a loop, value and date accept only a bare @variable or
                        // $constant, so literals and field references there stay as text.
                        yield return ctx.ForeachCount > 0 || GetVariableName(args) != null || GetConstantName(args) != null
                            ? CreateValueStatement(cell, args) : CreateConstantCellStatement(cell);
                        break;
                    case "date":
                        yield return ctx.ForeachCount > 0 || GetVariableName(args) != null || GetConstantName(args) != null
                            ? CreateDateStatement(cell, args) : CreateConstantCellStatement(cell);
                        break;
                    case "if":
                        yield return CreateIfStatement(ctx, cell, args);
                        break;
                    case "join":
                         yield return CreateJoinStatement(ctx, cell, args);
                         break;
                    case "format":
                         yield return CreateFormatStatement(ctx, cell, args);
                         break;
                    case "replace":
                        yield return CreateReplaceStatement(ctx, cell, args);
                        break;
                    case "declare":
                        // Declarations and transforms are honored only at top level, outside every
                        // foreach.
                        yield return ctx.ForeachCount == 0 ? CreateVariableDeclarationStatement(cell, args) : CreateConstantCellStatement(cell);
                        break;
                    case "transform":
                        yield return ctx.ForeachCount == 0 ? CreateTransformModelStatement(cell, args) : CreateConstantCellStatement(cell);
                        break;
                    default:
                        yield return CreateConstantCellStatement(cell);
                        break;
                }
                ++index;
            }

           
        }
        #endregion

        /// <summary>
        /// Returns before anything is parsed: statements and the changes to ctx appear only when
        /// the row's Statements are first read, so loop depth follows the order in which rows are
        /// first read.
        /// </summary>
        public OrlRow CreateRow(XElement row, OrlParsingContext ctx) {
            return new OrlRow(row, CreateStatements(row, ctx));
        }
    }

}
