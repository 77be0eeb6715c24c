using System;
using System.Linq;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
	/// Задание выполняемое в попытке
	/// </summary>	
	public class AttemptQuestionTaskSchema : AttemptQuestionTask, IEntity<int>
	{
        /// <summary>
        /// Parsed cache of GivenAnswerNumbersMapped. Only the GivenAnswerNumbers setter clears it,
        /// so assigning the mapped string directly after a read leaves the cache stale.
        /// </summary>
        private int[] _givenAnswerNumbers;

        /// <summary>
        /// Вопрос
        /// </summary>
        public virtual CachedQuestionSchema QuestionMapped { get; set; }
        public override Entities.CachedQuestion Question { get { return QuestionMapped; } }
        /// <summary>
        /// Попытка
        /// </summary>
        public virtual AttemptSchema AttemptMapped { get; set; }
        /// <summary>
        /// Коды (порядковые номера в тесте) ответов, указанные задании в ответе
        /// </summary>
        public virtual string GivenAnswerNumbersMapped { get; set; }
        /// <summary>
        /// Коды (порядковые номера в тесте) ответов, указанные задании в ответе
        /// </summary>
        public override int[] GivenAnswerNumbers
        {
            get
            {
                // ленивая загрузка полей, лениво заполняется GivenAnswerNumbers
                if (_givenAnswerNumbers == null)
                {
                    // lazy fetch
                    var toArray = (GivenAnswerNumbersMapped ?? String.Empty).Split(new[] { ',' },
                         StringSplitOptions.RemoveEmptyEntries);
                    // For example, "3,1,4" gives [3,1,4], and null or an empty string gives an
                    // empty array. A non-numeric entry throws FormatException.
                    _givenAnswerNumbers = toArray.Select(p => Int32.Parse(p)).ToArray();
                }
                return _givenAnswerNumbers;
            }
            set
            {
                string convertedValue = null;
                // Null and an empty array are both stored as null. Either one reads back as an
                // empty array, not null.
                if (value != null && value.Length != 0)
                {
                    convertedValue = string.Join(",", value);
                }
                // The cache is reset only when the stored string actually changes.
                if (convertedValue != GivenAnswerNumbersMapped)
                {
                    // lazy fetch
                    _givenAnswerNumbers = null;
                    GivenAnswerNumbersMapped = convertedValue;
                }
            }
        }
        public const string HtmlUnorderedListEmptyTag = "<ul></ul>";

        object IEntity.Id { get { return Id; } set { Id = (int)value; } }
    }
}
