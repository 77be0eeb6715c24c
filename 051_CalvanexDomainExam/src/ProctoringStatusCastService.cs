using System.Linq;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Domain.Exam
{
    public static class ProctoringStatusCastService
    {
        private const string multiselectSeparator = "#*#";

        /// <summary>
        /// Создает маску из списка ProctoringStatusType.
        /// </summary>
        /// <param name="data">
        /// строка с типами проблем прокторинга, разделенных multiselectSeparator
        /// </param>
        /// <returns>Маска, составленная из найденных ProctoringStatusType</returns>
        public static ProctoringStatusType CastFromString(string data)
        {
            // Null, empty or blank input gives None and is never passed to Enum.Parse.
            if (string.IsNullOrWhiteSpace(data))
            {
                return ProctoringStatusType.None;
            }

            // Each part must be a member name or number. Enum.Parse throws on an unknown or empty
            // part, so a trailing separator fails the whole call. Parts are OR-ed together, so
            // duplicates do not change the mask.
            return data.Split(new[] { multiselectSeparator })
                .Select(x => (ProctoringStatusType) System.Enum.Parse(typeof(ProctoringStatusType), x))
                .Aggregate(ProctoringStatusType.None, (prev, next) => (ProctoringStatusType) ((int) prev | (int) next));
        }
    }
}
