/*
 * Rewrites a notification template by resolving conditional blocks. Preprocess finds the first
 * if-calvanex at or after the start index and reads the condition up to the next opening brace. It
 * asks the injected function to evaluate that condition with the quoted parameters FetchParams
 * pulls from it. The whole block, including an attached else-calvanex block, is then replaced by
 * the trimmed chosen body or removed. Nested blocks are resolved first by recursive calls, each
 * returning the whole rewritten template, so positions are searched again after every recursion.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing
{
    /// <summary>
    /// Resolves one "if-calvanex condition { body } else-calvanex { body }" block per call. Braces are
    /// structural and cannot appear inside conditions, bodies or parameters.
    /// </summary>
    public class NotificationTemplatePreprocessorIfOperator : INotificationTemplatePreprocessorOperator
    {
        public const string PreprocessIfOperator = "if-calvanex";
        private const string PreprocessElseOperator = "else-calvanex";
        private const string PreprocessIfOperatorBodyStart = "{";
        private const string PreprocessIfOperatorBodyEnd = "}";

        private readonly INotificationTemplateFunction _function;

        public NotificationTemplatePreprocessorIfOperator(INotificationTemplateFunction function)
        {
            _function = function;
        }

        /// <summary>
        /// Returns the rewritten template. When no if-calvanex follows startIndex it returns an empty
        /// string, not the template.
        /// </summary>
        public string Preprocess(string template, int startIndex)
        {
            var ifIndex = FetchIndex(template, PreprocessIfOperator, startIndex);
            
            // Если не найдено, то нет необходимости что-то дальше делать.
            if (ifIndex == -1)
                return string.Empty;

            var ifStartIndex = ifIndex + PreprocessIfOperator.Length;

            var ifBodyStartIndex = FetchIndex(template, PreprocessIfOperatorBodyStart, ifStartIndex);

            var length = FetchLength(ifStartIndex, ifBodyStartIndex);

            // The raw text between keyword and brace, spaces and quoted parameters included, is
            // what the function receives, so the functions match names with Contains rather than
            // equality.
            var ifCondition = template.Substring(ifStartIndex, length);

            var funcParams = FetchParams(ifCondition);


            var ifBodyEndIndex = FetchIndex(template, PreprocessIfOperatorBodyEnd, ifBodyStartIndex);

            length = FetchLength(ifBodyStartIndex, ifBodyEndIndex);

            // Text strictly between the braces; e.g. "{abc}" at index 0 gives length 4 and body
            // "abc".
            var ifBody = template.Substring(ifBodyStartIndex + 1, length - 1);

            // The first closing brace after the opening one belongs to the innermost nested block.
            // So while the body still holds an if-calvanex, the nested block is resolved first and
            // the closing brace is found again. Positions before it are unchanged, so the opening
            // index stays valid.
            while (true)
            {
                var innerIfIndex = FetchIndex(ifBody, PreprocessIfOperator, 0);

                if (innerIfIndex == -1)
                    break;

                template = Preprocess(template, FetchIndex(template, PreprocessIfOperator, ifStartIndex));

                ifBodyEndIndex = FetchIndex(template, PreprocessIfOperatorBodyEnd, ifBodyStartIndex);

                length = FetchLength(ifBodyStartIndex, ifBodyEndIndex);

                ifBody = template.Substring(ifBodyStartIndex + 1, length - 1);
            }


            var elseBody = string.Empty;

            var elseIndex = FetchIndex(template, PreprocessElseOperator, ifBodyEndIndex);

            if (elseIndex != -1)
            {
                length = FetchLength(ifBodyEndIndex, elseIndex);
                
                // Spans from this block's closing brace to the end of the else keyword, e.g. "}
                // else-calvanex", which splits on the brace into exactly two parts.
                var substr = template.Substring(ifBodyEndIndex, length + PreprocessElseOperator.Length);
                
                // The else belongs to this block only if no other if-calvanex and no other
                // brace-closed text lies in between. Any text that does lie in between is replaced
                // along with the block.
                if (!substr.Contains(PreprocessIfOperator) && substr.Split(new []{"}"}, System.StringSplitOptions.None).Length == 2)
                {
                    var elseBodyStartIndex = FetchIndex(template, PreprocessIfOperatorBodyStart, elseIndex);

                    // From here ifBodyEndIndex marks the closing brace of the else body, so the
                    // replaced block covers both bodies.
                    ifBodyEndIndex = FetchIndex(template, PreprocessIfOperatorBodyEnd, elseBodyStartIndex);

                    length = FetchLength(elseBodyStartIndex, ifBodyEndIndex);

                    elseBody = template.Substring(elseBodyStartIndex + 1, length - 1);

                    while (true)
                    {
                        var innerIfIndex = FetchIndex(elseBody, PreprocessIfOperator, 0);

                        if (innerIfIndex == -1)
                            break;

                        // Nested blocks inside the else body are found by searching from the else
                        // keyword.
                        template = Preprocess(template, FetchIndex(template, PreprocessIfOperator, elseIndex));

                        ifBodyEndIndex = FetchIndex(template, PreprocessIfOperatorBodyEnd, elseBodyStartIndex);

                        length = FetchLength(elseBodyStartIndex, ifBodyEndIndex);

                        elseBody = template.Substring(elseBodyStartIndex + 1, length - 1);
                    }
                }
            }

            length = FetchLength(ifIndex, ifBodyEndIndex + 1);

            var mainBody = template.Substring(ifIndex, length);

            // string.Replace changes every occurrence of the block text, so an identical block
            // elsewhere in the template gets the same result. When the condition is false and no
            // else body is attached, or it is blank, the block is removed.
            return _function.Execute(ifCondition, funcParams) ? 
                template.Replace(mainBody, ifBody.Trim()) : 
                    template.Replace(mainBody, string.IsNullOrWhiteSpace(elseBody) ? string.Empty : elseBody.Trim());
        }

        private static string[] FetchParams(string ifCondition)
        {
            var result = new List<string>();

            var startIndex = 0;

            while (true)
            {
                // Each pair of double quotes yields one parameter without its quotes, e.g. x("A",
                // "B") gives A and B; an unpaired last quote is ignored and an empty pair yields
                // an empty string.
                var start = ifCondition.IndexOf("\"", startIndex, System.StringComparison.Ordinal);

                if (start == -1)
                    break;

                var end = ifCondition.IndexOf("\"", start + 1, System.StringComparison.Ordinal);

                if (end == -1)
                    break;


                var length = FetchLength(start, end);

                result.Add(ifCondition.Substring(start + 1, length - 1));


                startIndex = end + 1;
            }

            return result.ToArray();
        }

        private static int FetchIndex(string template, string sub, int startIndex)
        {
            return template.IndexOf(sub, startIndex, System.StringComparison.Ordinal);
        }

        private static int FetchLength(int startIndex, int endIndex)
        {
            return endIndex - startIndex;
        }
    }
}
