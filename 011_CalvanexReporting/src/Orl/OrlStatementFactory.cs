/*
 * Turns rows of a SpreadsheetML template into ORL statements. Each Cell's ss:Data text is matched
 * against a bracketed form, [name(args).(mode):condition], and the name picks one of the Create*
 * builders. Any cell that does not parse, or that parses to a statement not allowed where it
 * stands, becomes a ConstantCellStatement. CreateRow is the public entry; it gives OrlRow a lazily
 * built sequence with exactly one statement per cell. A shared OrlParsingContext carries
 * ForeachCount, the foreach nesting depth: foreach and foreach-group raise it, end lowers it, and
 * it decides whether declarations, end, value, date and field references are accepted. Static
 * tables map entity, variable and provider type names, each also under a "Name[]" collection form.
 */
using System;
using Calvanex.Domain.LearningCenter.Repositories;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Attempts.Dto;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Reporting.Orl.Expressions;
using Commission = Calvanex.Domain.LearningCenter.Entities.Commission;
using Commissioner = Calvanex.Domain.LearningCenter.Entities.Commissioner;

namespace Calvanex.Reporting.Orl
{
    /// <summary>
    /// Holds no per-template state of its own; the nesting depth lives in the OrlParsingContext
    /// passed to CreateRow, so the same context has to be passed for every row of one template for
    /// foreach and end to pair up across rows.
    /// </summary>
    public class OrlStatementFactory
    {
        /// <summary>
        /// Placeholder that stands in for an escaped "||" while replace arguments are split on
        /// single '|', and is then turned back into a literal '|'. Template text containing this
        /// exact sequence would also come out as '|'.
        /// </summary>
        private const string TemporaryOrReplacement = "@#TemporaryOrReplacement#@";

        /// <summary>
        /// The whole cell text must be one bracketed statement. name is the keyword; args is either
        /// a parenthesised block whose nested parentheses are balanced by the DEPTH balancing
        /// group, or a bare word; mode is a ".( ... )" suffix; condition is everything from ':' to
        /// the closing bracket. For example, "[foreach(Attempt|a).(x):a.Score &gt; 5]" captures
        /// "foreach", "(Attempt|a)", ".(x)" and ":a.Score &gt; 5".
        /// </summary>
        private static readonly Regex _statementRegex = new Regex(
            @"^\[\s*(?<name>[\w-_]+)\s*(?<args>\((?>\((?<DEPTH>)|\)(?<-DEPTH>)|[^()]+)*\)(?(DEPTH)(?!))|\w+)?\s*(?<mode>\.\([\w\s,;:]+\))?\s*(?<condition>:\s*.*)?\s*\]$");
        private static readonly Regex _variableNameRegex = new Regex(@"^@(?<name>[\w_\.]+)$");
        /// <summary>
        /// Matches "$name"; unlike variables, dots are not allowed in the name.
        /// </summary>
        private static readonly Regex _constantNameRegex = new Regex(@"^\$(?<name>[\w_]+)$");
        /// <summary>
        /// Finds the type token in a declaration's type part, with an optional "[]" and
        /// dot-separated modes. For example, "Employee[].NotRequired" gives type "Employee[]" and
        /// mode "NotRequired". The lookarounds require the token to be bounded by start or end,
        /// '|', whitespace or ')'.
        /// </summary>
        private static readonly Regex _declareTypeRegex = new Regex(@"(?<=\||\s|^)(?<type>[a-zA-Z]+(\[\])?)(\.(?<mode>[a-zA-Z.]+))?(?=\||\)|\s|$)");

        /// <summary>
        /// Filled in the static constructor: every entity name, including its "[]" form, plus the
        /// primitive keywords, all looked up case-insensitively.
        /// </summary>
        private static readonly IDictionary<string, Type> _variableTypes;

        /// <summary>
        /// Entity names usable as foreach sources and as declaration types, matched
        /// case-insensitively. The static constructor adds a "Name[]" entry mapped to ICollection
        /// of the same type.
        /// </summary>
        private static readonly IDictionary<string, Type> _entityTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            { "Attempt", typeof(AttemptSchema) },
            { "ProfileResult", typeof(ProfileResultSchema) },
            { "Profile", typeof(Profile) },
            { "Exam", typeof(ExamAttemptSchema) },
            { "PrepareExam", typeof(PrepareExamAttemptSchema) },
            {"PrepareTestOnCourse", typeof(PrepareOnCourseAttemptSchema)},
            {"PrepareTestOnTopic", typeof(PrepareOnTopicAttemptSchema)},
            { "Employee", typeof(CachedEmployeeSchema) },
            { "Group", typeof(CachedGroupSchema) },
            { "Course", typeof(CachedCourseSchema) },
            { "Company", typeof(CachedCompanySchema) },
            { "Commission", typeof(Commission) },
            { "Commissioner", typeof(Commissioner) },
            { "KnowledgeControlSchedule", typeof(MonitoringFlattenedProfileResult)},
            { "AttemptQuestionTask", typeof(AttemptQuestionTaskSchema) },
            { "BriefingResult", typeof(BriefingIntroResult)},
            { "StudyFlow", typeof(StudyFlow)},
            { "AttemptDto", typeof(AttemptGetStudyFlowsDto)},
            { "StudyFlowResults", typeof(TimeSheetForReport)},
            { "ExtendedExam", typeof(ExtendedExamAttemptSchema)},
            { "EmployeeTrainingRequests", typeof(EmployeeTrainingRequest)},
            {"ProfileStudyInfo", typeof(ProfileStudyInfo)}
        };

        /// <summary>
        /// Declaration types that are resolved through a factory function instead of a CLR type.
        /// The lambda reads the repository each time it is invoked, not when the type is
        /// initialized.
        /// </summary>
        private static readonly IDictionary<string, Func<object>> _providerTypes = new Dictionary<string, Func<object>>(StringComparer.OrdinalIgnoreCase)
        {
            { "CatalogueCourse", () => Dependencies.CourseRepository },
        };
        /// <summary>
        /// Maps KnowledgeControlReason values to functions returning header text; First and Primary
        /// share the same text. The lambdas defer reading the resource until each call.
        /// </summary>
        internal static readonly IDictionary<object, Func<string>> _enumsHeaders = new Dictionary<object, Func<string>>
        {
            { KnowledgeControlReason.First, () => Calvanex.I18N.Domain.KnowledgeControlReason.Primary},
            { KnowledgeControlReason.Periodical, () => Calvanex.I18N.Domain.KnowledgeControlReason.Periodical},
            { KnowledgeControlReason.Primary, () => Calvanex.I18N.Domain.KnowledgeControlReason.Primary},
            { KnowledgeControlReason.Scheduled, () => Calvanex.I18N.Domain.KnowledgeControlReason.Scheduled},
            { KnowledgeControlReason.Unscheduled, () => Calvanex.I18N.Domain.KnowledgeControlReason.Unscheduled }
        };
        
        /// <summary>
        /// Runs once before first use, so every lookup already sees the "[]" entries and the
        /// primitive keywords.
        /// </summary>
        static OrlStatementFactory()
        {
            // Iterates a copy because adding to a dictionary while enumerating it throws. For
            // example, "Attempt" gains "Attempt[]" mapped to ICollection<AttemptSchema>.
            foreach (var kvp in _entityTypes.ToDictionary(k => k.Key, v => v.Value))
                _entityTypes.Add(kvp.Key + "[]", typeof(ICollection<>).MakeGenericType(kvp.Value));

            // Copied after the array entries exist, so declarations accept both "Employee" and
            // "Employee[]". The comparer is passed again because the copy constructor would
            // otherwise use the default case-sensitive one.
            _variableTypes = new Dictionary<string, Type>(_entityTypes, StringComparer.OrdinalIgnoreCase);
            _variableTypes.Add("DateTime", typeof(DateTime));
            _variableTypes.Add("int", typeof(int));
            _variableTypes.Add("string", typeof(string));
            _variableTypes.Add("double", typeof(double));
            _variableTypes.Add("dynamic", typeof(object));
            _variableTypes.Add("bool", typeof(bool));

            // A "[]" provider name shares the factory of its singular name.
            foreach (var kvp in _providerTypes.ToDictionary(k => k.Key, v => v.Value))
                _providerTypes.Add(kvp.Key + "[]", kvp.Value);
        }

        /// <summary>
        /// Returns the name without '@', or null. A failed match leaves the group empty, and an
        /// empty group maps to null.
        /// </summary>
        private static string GetVariableName(string arguments)
        {
            var match = _variableNameRegex.Match(arguments);
            var value = Convert.ToString(match.Groups["name"]);
            return string.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>
        /// Same as GetVariableName for "$name", returning null when the text is not a constant
        /// reference.
        /// </summary>
        private static string GetConstantName(string arguments)
        {
            var match = _constantNameRegex.Match(arguments);
            var value = Convert.ToString(match.Groups["name"]);
            return string.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>
        /// Returns the trimmed first direct text node of the cell's ss:Data child. Returns null
        /// when there is no Data element or no direct text, so text held only inside child elements
        /// of Data is not seen.
        /// </summary>
        private static string GetValue(XElement cell)
        {
            var data = cell.Element(XName.Get("Data", "urn:schemas-microsoft-com:office:spreadsheet"));

            if (data == null)
                return null;

            // When Data has more than one direct text node, the first one is used.
            var firstTextNode = data.Nodes().Where(n => n.NodeType == XmlNodeType.Text).FirstOrDefault() as XText;

            if (firstTextNode == null)
                return null;

            return firstTextNode.Value.Trim();
        }

        /// <summary>
        /// Returns false only when no name was captured, which includes any text that does not
        /// match the pattern at all. On success, args is never null (empty when absent), while
        /// condition and mode stay null when absent.
        /// </summary>
        private static bool TryParseStatementParts(string text, out string name, out string args, out string condition, out string mode)
        {
            condition = mode = name = args = null;

            var match = _statementRegex.Match(text);

            var stateName = Convert.ToString(match.Groups["name"]);
            if (!string.IsNullOrEmpty(stateName))
                name = stateName;

            if (name == null)
                return false;

            var argsValue = Convert.ToString(match.Groups["args"]);
            if (!string.IsNullOrEmpty(argsValue))
                args =argsValue.Trim(new[] { '(', ')' });
            else
                args = string.Empty;

            var conditionValue = Convert.ToString(match.Groups["condition"]);
            if (!string.IsNullOrEmpty(conditionValue))
                condition = conditionValue.TrimStart(new[] { ':' });

            var modeValue = Convert.ToString(match.Groups["mode"]);
            if (!string.IsNullOrEmpty(modeValue))
                mode = modeValue.TrimStart(new[] { '.' }).Trim(new[] { '(', ')' });

            return true;
        }

        private OrlStatement ParseForeach(XElement row, string arguments, out OrlExpression collection, out string alias)
        {
            collection = null;
            alias = null;

            var parts = arguments.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            // Both a source and an alias are required; empty segments are dropped before counting.
            if (parts.Length < 2)
                return CreateConstantCellStatement(row.Elements(XName.Get("Cell", "urn:schemas-microsoft-com:office:spreadsheet")).First());

            alias = parts[1];

            Type entityType;
            // Entity names are checked before value expressions, so "Attempt" never falls through
            // to field parsing.
            if (_entityTypes.TryGetValue(parts[0], out entityType))
                collection = new TypeReferenceExpression(entityType);

            if (collection == null)
            {
                collection = CreateValueExpression(parts[0]);
                // A $constant, or text that is no value expression, cannot be iterated.
                if (collection == null || collection is ConstantExpression)
                    return CreateConstantCellStatement(row.Elements(XName.Get("Cell", "urn:schemas-microsoft-com:office:spreadsheet")).First());
            }

            return null;
        }

        private OrlStatement CreateForeachStatement(OrlParsingContext ctx, XElement row, string arguments, string condition, string mode)
        {
            OrlExpression collection;
            string alias;

            // A non-null result is the fallback constant cell, and ForeachCount is left unchanged
            // in that case.
            var statement = ParseForeach(row, arguments, out collection, out alias);
            if (statement != null) return statement;

            // Blank condition text is treated as no condition.
            if (string.IsNullOrWhiteSpace(condition))
                condition = null;

            // Pre-increment, so the statement receives the new depth, e.g. 1 for an outermost
            // loop. The matching end reads that same depth before lowering it.
            return new ForeachStatement(row, collection, alias, condition, ++ctx.ForeachCount, mode);
        }

        private static OrlStatement CreateEmptyLineStatement(XElement cell)
        {
            return new EmptyLineStatement(cell);
        }

        private static OrlStatement CreatePageBreakStatement(XElement cell, int index)
        {
            return new PageBreakStatement(cell, index);
        }

        /// <summary>
        /// Parses the source and alias like foreach; the text after ':' is passed on as groupBy.
        /// </summary>
        private OrlStatement CreateForeachGroupStatement(OrlParsingContext ctx, XElement row, string arguments, string groupBy, string mode)
        {
            OrlExpression collection;
            string alias;

            var statement = ParseForeach(row, arguments, out collection, out alias);
            if (statement != null) return statement;

            if (string.IsNullOrWhiteSpace(groupBy))
                groupBy = null;

            // Raises the depth exactly as foreach does, so an end closes it the same way.
            return new ForeachGroupStatement(row, collection, alias, groupBy, ++ctx.ForeachCount, mode);
        }

        /// <summary>
        /// Falls back to a constant cell when the argument text yields no expression.
        /// </summary>
        private static OrlStatement CreateValueStatement(XElement cell, string arguments, string mode)
        {
            var expression = CreateValueExpression(arguments);
            if (expression == null)
                return CreateConstantCellStatement(cell);

            return new ValueStatement(cell, expression, mode);
        }

        /// <summary>
        /// Arguments are "condition|positive|negative", split from the right so the condition
        /// itself may contain '|'. For example, "a.X &gt; 1 || a.Y|'yes'|'no'" gives negative
        /// "'no'", positive "'yes'" and condition "a.X &gt; 1 || a.Y". The branch texts are not
        /// trimmed.
        /// </summary>
        private static OrlStatement CreateIfStatement(OrlParsingContext ctx, XElement cell, string arguments)
        {
            var negativeConditionIndex = arguments.LastIndexOf('|');

            if (negativeConditionIndex == -1)
                return new ConstantCellStatement(cell);

            var negativeText = arguments.Substring(negativeConditionIndex + 1);
            var negativeExpression = CreateValueExpression(negativeText);

            // && binds tighter than ||. A field reference is rejected only outside any foreach,
            // where there is no alias to resolve it against, while a branch that parses to nothing
            // is rejected anywhere.
            if (ctx.ForeachCount == 0 && negativeExpression is FieldReferenceExpression || negativeExpression == null)
                return CreateConstantCellStatement(cell);

            // Searches only the text before the negative branch for the '|' that ends the
            // condition.
            var positiveConditionIndex = arguments.Substring(0, negativeConditionIndex).LastIndexOf('|');

            if (positiveConditionIndex == -1)
                return new ConstantCellStatement(cell);

            var positiveText = arguments.Substring(positiveConditionIndex + 1, negativeConditionIndex - positiveConditionIndex - 1);
            var positiveExpression = CreateValueExpression(positiveText);

            if (ctx.ForeachCount == 0 && positiveExpression is FieldReferenceExpression || positiveExpression == null)
                return CreateConstantCellStatement(cell);

            // Everything before the positive branch, including any '|' characters, becomes the
            // condition text.
            var condition = arguments.Substring(0, positiveConditionIndex);

            return new IfStatement(cell, condition, positiveExpression, negativeExpression);
        }

        /// <summary>
        /// Accepts "start" or "start|finish", with each part trimmed. No parts, more than two
        /// parts, or any part that is not a value expression gives a constant cell.
        /// </summary>
        private static OrlStatement CreateDateStatement(XElement cell, string arguments)
        {
            var parts = arguments.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).ToArray();

            if (!parts.Any() || parts.Length > 2)
                return CreateConstantCellStatement(cell);

            var startExpression = CreateValueExpression(parts[0]);
            if (startExpression == null)
                return CreateConstantCellStatement(cell);

            OrlExpression finishExpression = null;
            if (parts.Length > 1)
            {
                finishExpression = CreateValueExpression(parts[1]);
                if (finishExpression == null)
                    return CreateConstantCellStatement(cell);
            }

            return new DateStatement(cell, startExpression, finishExpression);
        }

        /// <summary>
        /// Captures the current depth before lowering it, so an end closing a depth-2 foreach
        /// carries 2 and leaves the context at 1. The clamp keeps the depth from going negative.
        /// </summary>
        private static OrlStatement CreateEndStatement(OrlParsingContext ctx, XElement cell)
        {
            OrlStatement statement = new EndStatement(cell, ctx.ForeachCount);
            ctx.ForeachCount--;

            if (ctx.ForeachCount < 0)
                ctx.ForeachCount = 0;

            return statement;
        }

        private static OrlExpression CreateValueExpression(string arguments)
        {
            // Functions{...} and Params{...} belong to declarations, where
            // GetFunctionsOrParamsNames reads them, so they are not values.
            if (arguments.StartsWith("Functions") || arguments.StartsWith("Params"))
            {
                return null;
            }

            var variableName = GetVariableName(arguments);
            if (variableName != null)
                return new VariableReferenceExpression(variableName);

            var constantName = GetConstantName(arguments);
            if (constantName != null)
                return new ConstantExpression(constantName);

            // Trim removes every surrounding quote, so "'abc'" becomes the string "abc".
            if (arguments.StartsWith("'") && arguments.EndsWith("'"))
                return new PrimitiveExpression(arguments.Trim(new char[] { '\'' }));

            double doubleValue;
            // Tried before int and with the current culture, so "5" comes back as the double 5.0.
            if (double.TryParse(arguments, out doubleValue))
                return new PrimitiveExpression(doubleValue);

            int intValue;
            if (int.TryParse(arguments, out intValue))
                return new PrimitiveExpression(intValue);

            DateTime dateValue;
            // Only the exact dd.MM.yyyy layout is accepted, e.g. "01.02.2020".
            if (DateTime.TryParseExact(arguments, "dd.MM.yyyy", CultureInfo.CurrentCulture, DateTimeStyles.None, out dateValue))
                return new PrimitiveExpression(dateValue);

            // Splits at the first dot only, so "a.Employee.Name" becomes alias "a" and path
            // "Employee.Name".
            var index = arguments.IndexOf(".");

            if (index == -1)
                return null;

            return new FieldReferenceExpression(arguments.Substring(0, index), arguments.Substring(index + 1));
        }

        /// <summary>
        /// Every '|' part becomes one expression, empty parts included. Outside a foreach, any
        /// field reference turns the whole cell into a constant.
        /// </summary>
        private static OrlStatement CreateJoinStatement(OrlParsingContext ctx, XElement cell, string args)
        {
            var expressions = new List<OrlExpression>();
            var parts = args.Split('|');
            foreach (var part in parts)
            {
                var expression = CreateValueExpression(part);
                if (ctx.ForeachCount == 0 && expression is FieldReferenceExpression)
                    return CreateConstantCellStatement(cell);
                expressions.Add(expression);
            }

            return new JoinStatement(expressions, cell);
        }

        private static OrlStatement CreateJoinCollectionStatement(OrlParsingContext ctx, XElement cell, string args)
        {

            // Arguments are "delimiter|values", e.g. "', '|a.Names". Extra parts are ignored.
            var parts = args.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            if (parts.Length < 2)
                return CreateConstantCellStatement(cell);

            var delimiter = CreateValueExpression(parts[0]);
            var values = CreateValueExpression(parts[1]);
            // The values part cannot be a $constant, and the delimiter part must parse to an
            // expression.
            if (values is ConstantExpression || delimiter == null)
                return CreateConstantCellStatement(cell);

            return new JoinCollectionStatement(cell, delimiter, values);

        }


        /// <summary>
        /// Splits and validates exactly like join: each '|' part becomes an expression, and field
        /// references are rejected outside a foreach.
        /// </summary>
        private static OrlStatement CreateFormatStatement(OrlParsingContext ctx, XElement cell, string args)
        {
            var expressions = new List<OrlExpression>();
            var parts = args.Split('|');
            foreach (var part in parts)
            {
                var expression = CreateValueExpression(part);
                if (ctx.ForeachCount == 0 && expression is FieldReferenceExpression)
                    return CreateConstantCellStatement(cell);
                expressions.Add(expression);
            }

            return new FormatStatement(expressions, cell);
        }

        /// <summary>
        /// Arguments are "'search'|text|'replacement'". A doubled "||" stands for a literal pipe,
        /// so "'a||b'|x.Name|'-'" splits into "'a|b'", "x.Name" and "'-'". Anything other than
        /// exactly three parts gives a constant cell.
        /// </summary>
        private static OrlStatement CreateReplaceStatement(OrlParsingContext ctx, XElement cell, string args)
        {
            var replaceArray = args.Replace("||", TemporaryOrReplacement).Split('|').Select(a => a.Replace(TemporaryOrReplacement, "|")).ToArray();

            if (replaceArray.Length != 3)
                return CreateConstantCellStatement(cell);

            // The first part is rejected only when it has neither a leading nor a trailing quote;
            // one quote on either side is enough. The same rule applies to the third part below.
            if (!replaceArray[0].StartsWith("'") && !replaceArray[0].EndsWith("'"))
                return CreateConstantCellStatement(cell);

            if (!replaceArray[2].StartsWith("'") && !replaceArray[2].EndsWith("'"))
                return CreateConstantCellStatement(cell);
            // The search and replacement texts are always literals; only the middle part goes
            // through value parsing.
            var search = new PrimitiveExpression(replaceArray[0].Trim(new char[] { '\'' }));
            var text = CreateValueExpression(replaceArray[1]);
            var replace = new PrimitiveExpression(replaceArray[2].Trim(new char[] { '\'' }));

            return new ReplaceStatement(search, text, replace, cell);
        }

        /// <summary>
        /// Arguments are a full type name looked up in this factory's own assembly. An unknown name
        /// gives a constant cell.
        /// </summary>
        private static OrlStatement CreateTransformModelStatement(XElement cell, string arguments)
        {
            var entityType = typeof(OrlStatementFactory).Assembly.GetType(arguments);

            if (entityType == null)
                return CreateConstantCellStatement(cell);


            return new TransformModelStatement(cell, entityType);
        }

        /// <summary>
        /// Only the first '|' part is read, and it becomes the statement's value expression.
        /// singleSelect is true for declare-tree-group and false for declare-tree-groups; the other
        /// arguments are fixed.
        /// </summary>
        private static OrlStatement CreateTreeGroupStatement(XElement cell, string arguments, bool singleSelect)
        {
            var parts = arguments.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            return new TreeGroupStatement(cell, singleSelect, false, "ActualGroups", null, null, CreateValueExpression(parts[0]), DeclarationStatementMode.Default);
        }

        private static OrlStatement CreateVariableDeclarationStatement(XElement cell, string arguments, bool isInternal)
        {
        
            var parts = arguments.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            // && binds tighter than ||, so each minimum applies only to its own kind of
            // declaration.
            if (!isInternal && parts.Length < 3 || isInternal && parts.Length < 2)
                return CreateConstantCellStatement(cell);

            var variableName = GetVariableName(parts[0].Trim());
            if (variableName == null)
                return CreateConstantCellStatement(cell);

            // Spaces are removed first, so "Employee[] . NotRequired" still matches.
            var variableMatch = _declareTypeRegex.Match(parts[1].Replace(" ",""));

            // When no type token is found, the empty string fails both lookups below, and the cell
            // becomes constant.
            var variableType = variableMatch.Success ? Convert.ToString(variableMatch.Groups["type"]).Trim() : string.Empty;

            Func<object> provider = null;
            Type type = null;

            // Plain CLR and entity types win; provider names are tried only when the type lookup
            // fails, so at most one of type and provider is set.
            if (!_variableTypes.TryGetValue(variableType, out type))
            {
                if (!_providerTypes.TryGetValue(variableType, out provider))
                    return CreateConstantCellStatement(cell);
            }

            OrlExpression defaultValue = null;
            OrlExpression expression = null;

            // Names are collected from every part. For example, "Functions{Sum}" yields "Sum".
            var functionsNames = GetFunctionsOrParamsNames(parts, true);
            var parameterNames = GetFunctionsOrParamsNames(parts, false);

            // Only the last part is dropped, so a Functions{...} or Params{...} part is expected
            // at the end.
            if (functionsNames.Any() || parameterNames.Any())
                parts = parts.Take(parts.Length - 1).ToArray();

            // With four parts, the third is the default and the fourth the expression. References
            // to other variables or fields are discarded in both, and a discarded expression makes
            // the cell constant.
            if (parts.Length == 4)
            {
                defaultValue = CreateValueExpression(parts[2]);
                if (defaultValue is VariableReferenceExpression || defaultValue is FieldReferenceExpression)
                    defaultValue = null;

                expression = CreateValueExpression(parts[3]);
                if (expression is VariableReferenceExpression || expression is FieldReferenceExpression)
                    expression = null;
            }
            else
            {
                // With fewer parts, the third part is the expression, except for internal
                // declarations, which always get an empty string.
                expression = isInternal ? new PrimitiveExpression("") : CreateValueExpression(parts[2]);
            }

            if (expression == null)
                return CreateConstantCellStatement(cell);

            // Stays None unless a type token was matched.
            DeclarationStatementMode declareMode = DeclarationStatementMode.None;
            if (variableMatch.Success)
            {
                string[] byMode = Convert.ToString(variableMatch.Groups["mode"])?.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                // Collection types combine the named flags with |=. For example,
                // "Employee[].selectOthersWithSameName.NotRequired" sets SelectOthersWithSameName
                // and NotRequired. With no modes the declaration gets Default, and unknown mode
                // names are ignored.
                if (variableType.EndsWith("[]"))
                {
                    if (byMode?.Any() == true)
                    {
                        if (byMode.Contains("selectOthersWithSameName"))
                            declareMode |= DeclarationStatementMode.SelectOthersWithSameName;
                        if (byMode.Contains("selectDifferentVersionCourses"))
                            declareMode |= DeclarationStatementMode.SelectDifferentVersionCourses;
                        if (byMode.Contains("NotRequired"))
                            declareMode |= DeclarationStatementMode.NotRequired;
                    }
                    else
                    {
                        declareMode = DeclarationStatementMode.Default;
                    }
                }
                else
                {
                    // A single-value type only understands ForceSingleRequired. With no mode text
                    // the split yields an empty array, so the mode stays None.
                    if (byMode.Contains("ForceSingleRequired"))
                        declareMode = DeclarationStatementMode.ForceSingleRequired;
                }
            }

            // A CLR or entity type gives a typed declaration; a provider name gives a provider
            // declaration that carries the factory.
            if (type != null)
                return new VariableDeclarationStatement(cell, isInternal, variableName, type, variableType, defaultValue, expression, declareMode, functionsNames, parameterNames);

            if (provider != null)
                return new ProviderVariableDeclarationStatement(cell, isInternal, variableName, variableType, provider, declareMode, defaultValue, expression, functionsNames, parameterNames);

            return CreateConstantCellStatement(cell);
        }

        /// <summary>
        /// Collects the brace contents of every Functions{...} match (or Params{...} when the flag
        /// is false) from all parts, in order. A part without a match adds nothing.
        /// </summary>
        private static List<string> GetFunctionsOrParamsNames(string[] parts, bool functionsNames = true)
        {
            var reg = functionsNames ? @"Functions\{([^}]*)\}" : @"Params\{([^}]*)\}";
            var functions = new List<string>();
            foreach (var part in parts)
            {
                var collections = Regex.Matches(part, reg);
                foreach (Match match in collections)
                    functions.Add(match.Groups[1].Value);
            }
            return functions;
        }

        private static OrlStatement CreateConstantCellStatement(XElement cell)
        {
            return new ConstantCellStatement(cell);
        }

        /// <summary>
        /// An iterator, so statements are built, and ctx.ForeachCount is changed, only when the
        /// caller enumerates the sequence. index counts every cell in the row, including constant
        /// ones, and each cell yields exactly one statement.
        /// </summary>
        private IEnumerable<OrlStatement> CreateStatements(XElement row, OrlParsingContext ctx)
        {
            var cells = row.Elements(XName.Get("Cell", "urn:schemas-microsoft-com:office:spreadsheet"));
            var index = 0;

            foreach (var cell in cells)
            {
                var text = GetValue(cell);

                string name, args, condition, mode;

                // check if cell is statement (name in brakets)
                if (string.IsNullOrWhiteSpace(text) || !TryParseStatementParts(text, out name, out args, out condition, out mode))
                {
                    // Empty cells and plain text stay as they are.
                    yield return CreateConstantCellStatement(cell);
                    index++;
                    continue;
                }

                // Keywords are compared case-sensitively; unknown keywords fall to the default
                // constant cell.
                switch (name)
                {
                    //1. declare internal orl-template variables
                    case "declare":
                    case "declare-internal":
                        // Declarations, tree groups and transforms are accepted only at top level,
                        // outside any foreach. The "-internal" suffix selects the internal form.
                        yield return ctx.ForeachCount == 0
                            ? CreateVariableDeclarationStatement(cell, args, name.EndsWith("-internal"))
                            : CreateConstantCellStatement(cell);
                        break;

                    //2. parse tree-structured groupping
                    case "declare-tree-group":
                        yield return ctx.ForeachCount == 0
                            ? CreateTreeGroupStatement(cell, args, true)
                            : CreateConstantCellStatement(cell);
                        break;
                    case "declare-tree-groups":
                        yield return ctx.ForeachCount == 0
                            ? CreateTreeGroupStatement(cell, args, false)
                            : CreateConstantCellStatement(cell);
                        break;

                    //3. transfor declared variables
                    case "transform":
                        yield return ctx.ForeachCount == 0
                            ? CreateTransformModelStatement(cell, args)
                            : CreateConstantCellStatement(cell);
                        break;

                    //4. blocks (foreach)
                    case "foreach":
                        // A foreach, foreach-group or empty_line applies to its whole row, so it
                        // counts only as the row's first cell.
                        var foreachStatement = index == 0
                            ? CreateForeachStatement(ctx, row, args, condition, mode)
                            : CreateConstantCellStatement(cell);
                        yield return foreachStatement;
                        break;

                    case "foreach-group":
                        var foreachGroupStatement = index == 0
                            ? CreateForeachGroupStatement(ctx, row, args, condition, mode)
                            : CreateConstantCellStatement(cell);
                        yield return foreachGroupStatement;
                        break;
                    case "empty_line":
                        var emptyLine = index == 0
                            ? CreateEmptyLineStatement(cell)
                            : CreateConstantCellStatement(cell);
                        yield return emptyLine;
                        break;
                    case "page_break":
                        // Accepted at any position and at any depth; the cell's position in the
                        // row is passed along.
                        yield return CreatePageBreakStatement(cell, index);
                        break;
                    case "end":
                        // An end with no open foreach is kept as text and does not change the
                        // depth.
                        yield return ctx.ForeachCount > 0
                            ? CreateEndStatement(ctx, cell)
                            : CreateConstantCellStatement(cell);
                        break;

                    //5. single values
                    case "value":
                        // At top level, only @variables or $constants are accepted, because a
                        // field reference has no loop alias to bind to. Inside a foreach, any
                        // expression is accepted.
                        yield return ctx.ForeachCount > 0 || GetVariableName(args) != null || GetConstantName(args) != null
                            ? CreateValueStatement(cell, args, mode)
                            : CreateConstantCellStatement(cell);
                        break;
                    case "date":
                        yield return ctx.ForeachCount > 0 || GetVariableName(args) != null || GetConstantName(args) != null
                            ? CreateDateStatement(cell, args)
                            : CreateConstantCellStatement(cell);
                        break;

                    //6. logic blocks
                    case "if":
                        // Outside a foreach, if, join, format and join-collection check depth and
                        // field references themselves.
                        yield return CreateIfStatement(ctx, cell, args);
                        break;

                    // 7. complix string operators

                    case "join":
                        yield return CreateJoinStatement(ctx, cell, args);
                        break;

                    case "join-collection":
                        yield return CreateJoinCollectionStatement(ctx,cell,args);
                        break;

                    case "format":
                        yield return CreateFormatStatement(ctx, cell, args);
                        break;

                    case "replace":
                        yield return CreateReplaceStatement(ctx, cell, args);
                        break;

                    default:
                        yield return CreateConstantCellStatement(cell);
                        break;
                }

                // Counts the statement cell too, so only the first cell of a row ever has index 0.
                index++;

                name = args = condition = mode = null;
            }
        }

        /// <summary>
        /// The row passed to OrlRow has its attributes removed by XmlHelper, while the statements
        /// are built lazily from the row argument.
        /// </summary>
        public OrlRow CreateRow(XElement row, OrlParsingContext ctx)
        {
            return new OrlRow(XmlHelper.RemoveRowAttributes(row), CreateStatements(row, ctx));
        }

        /// <summary>
        /// Looks the name up case-insensitively; "Name[]" forms return the ICollection type, and
        /// unknown names return null.
        /// </summary>
        public static Type GetEntityType(string name)
        {
            Type entityType;
            if (_entityTypes.TryGetValue(name, out entityType))
                return entityType;

            return null;
        }
    }
}
