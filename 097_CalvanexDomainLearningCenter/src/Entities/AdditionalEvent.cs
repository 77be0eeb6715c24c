using Calvanex.Domain.Exam.Entities;
using JALNOTIX.Core.Data;
using ServiceStack.Text;

namespace Calvanex.Domain.LearningCenter.Entities
{
    public class AdditionalEvent : Entity<int>
    {
        public virtual string Name { get; set; }

        public virtual AdditionalEventType Type { get; set; }

        /// <summary>
        /// The event's settings as stored (JSON); a result copies them as they are.
        /// </summary>
        public virtual string JsonSettings { get; set; }

        /// <summary>
        /// The stored settings read from JsonSettings; null when none are stored.
        /// </summary>
        public virtual AdditionalEventSettings Settings =>
            string.IsNullOrWhiteSpace(JsonSettings)
                ? null
                : JsonSerializer.DeserializeFromString<AdditionalEventSettings>(JsonSettings);

        /// <summary>
        /// Stores the settings as JSON (with type info, so the material themes read back as their
        /// own types); null clears them.
        /// </summary>
        public virtual void UpdateSettings(AdditionalEventSettings settings)
        {
            if (settings == null)
            {
                JsonSettings = null;
                return;
            }

            // Type info is enabled in a scope of this call only, not in the global ServiceStack setting.
            using (JsConfig.With(new Config { IncludeTypeInfo = true }))
            {
                JsonSettings = JsonSerializer.SerializeToString(settings);
            }
        }
    }
}
