/*
 * Looks up a citizenship name by code, matching codes case-insensitively with ordinal comparison.
 * A null provider list gives an empty string, and a null or empty code is returned unchanged. An
 * unmatched code or a null name also gives an empty string.
 */
using System;
using System.Linq;
using Calvanex.Domain.Catalogue.Catalogue;

namespace Calvanex.Domain.Exam.NHibernate.Services
{
    public static class CitizenshipService
    {
        public static string GetCitizenshipName(ICitizenshipListProvider citizenshipListProvider, string code)
        {
            var options = citizenshipListProvider.GetCitizenships();
            if (options == null)
                return string.Empty;

            if (string.IsNullOrEmpty(code))
                return code;

            return options.FirstOrDefault(c => String.Equals(c.Code, code, StringComparison.OrdinalIgnoreCase))?.Name ?? "";
        }
    }
}
