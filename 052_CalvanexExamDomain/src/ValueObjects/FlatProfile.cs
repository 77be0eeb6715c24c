/*
 * Flat view of a profile: its materials, activation requirements, name, and additional event
 * settings kept as raw JSON strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Calvanex.Exam.Domain.ValueObjects
{
    public class FlatProfile
    {
        public FlatProfile()
        {
            MaterialIds = new List<Guid>();
            JsonSettings = new List<string>();
        }

        public ICollection<Guid> MaterialIds { get; set; }

        public bool IsPreliminaryExamRequired { get; set; }

        public bool IsActivationCodeRequired { get; set; }

        public string ActivationCode { get; set; }

        public string ActivationMessage { get; set; }
        public string Name { get; set; }
        public List<string> JsonSettings { get; set; }
        public int? AdditionalEvenId { get; set; }

        /// <summary>
        /// Parses JsonSettings again on every get. It returns null when the list is empty, and a
        /// blank entry becomes a null element in the result; for example, ["", "{...}"] gives
        /// [null, settings].
        /// </summary>
        public List<AdditionalEventSettings> Settings
        {
            get
            {
                return JsonSettings.Any()
                    ? JsonSettings
                        .Select(j =>
                            string.IsNullOrWhiteSpace(j)
                                ? null
                                : JsonConvert.DeserializeObject<AdditionalEventSettings>(j)
                        )
                        .ToList()
                    : null;
            }
        }
    }
}
