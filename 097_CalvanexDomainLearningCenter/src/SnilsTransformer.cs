using System.Linq;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// Brings a SNILS to the one form it is stored and searched in: "XXX-XXX-XXX XX"
    /// (JALNOTIX.Core.Services.RegExs.SnilsRegEx).
    /// </summary>
    public static class SnilsTransformer
    {
        /// <summary>
        /// Eleven digits, whatever separates them, become "XXX-XXX-XXX XX"; any other value is
        /// returned as it is (null stays null), so the validators still see it.
        /// </summary>
        public static string TransformToUnifiedFormat(string snils)
        {
            if (snils == null) return null;
            var digits = new string(snils.Where(char.IsDigit).ToArray());
            if (digits.Length != 11 || snils.Any(c => !char.IsDigit(c) && c != '-' && c != ' ')) return snils;
            return string.Format("{0}-{1}-{2} {3}", digits.Substring(0, 3), digits.Substring(3, 3), digits.Substring(6, 3), digits.Substring(9, 2));
        }
    }
}
