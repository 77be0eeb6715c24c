using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Domain.Exam
{
    public static class CastAttemptTypeViewModelToAttempTypeService
    {
        private const string multiselectSeparator = "#*#";

        /// <summary>
        /// Turns the filter's selected attempt types (AttemptTypeViewModel names separated by
        /// multiselectSeparator) into attempt types. Nothing selected means every type the filter
        /// offers. An unknown name throws ArgumentException.
        /// </summary>
        public static ICollection<AttemptType> CastFromViewModel(string data)
        {
            var selected = string.IsNullOrWhiteSpace(data)
                ? (IEnumerable<AttemptTypeViewModel>)Enum.GetValues(typeof(AttemptTypeViewModel))
                : data.Split(new[] { multiselectSeparator }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(x => (AttemptTypeViewModel)Enum.Parse(typeof(AttemptTypeViewModel), x.Trim()));

            return selected
                .Distinct()
                .Select(x => (AttemptType)Enum.Parse(typeof(AttemptType), x.ToString()))
                .ToList();
        }
    }
}
