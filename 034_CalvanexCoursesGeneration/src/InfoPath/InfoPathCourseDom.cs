/*
 * Immutable result of parsing one course: the code and name split from the title, the kept topics
 * and the questionnaire flag, all set once in the constructor.
 */
using System.Collections.Generic;

namespace Calvanex.Courses.Generation.InfoPath
{
    public class InfoPathCourseDom
    {
        public InfoPathCourseDom(string code, string name, IList<CourseTopic> topics, bool isQuestionnaire)
        {
            Code = code;
            Name = name;
            Topics = topics;
            IsQuestionnaire = isQuestionnaire;
        }

        public string Code { get; private set; }

        public string Name { get; private set; }

        public IList<CourseTopic> Topics { get; private set; }

        public bool IsQuestionnaire { get; private set; }
    }
}
