/*
 * Base class for a stored additional-event result. It has abstract navigation to the employee,
 * profile result and event, plus their raw Concrete* identifiers. Settings live as ServiceStack
 * JSON in JsonSettings. Settings and GetEmptySettings deserialize a new object on every call, so
 * changes only persist when passed back to UpdateSettings.
 */
using System;
using Calvanex.Domain.Common;
using ServiceStack.Text;

namespace Calvanex.Domain.Exam.Entities
{
    public abstract class AdditionalEventResult
    {
        public abstract CachedEmployee Employee { get; }
        public abstract ProfileResult ProfileResult { get; }
        public abstract CachedAdditionalEvent AdditionalEvent { get; }

        public virtual DateTime Timestamp { get; set; }

        public virtual bool IsPassed { get; set; }
        public virtual bool IsTemporary { get; set; }

        public virtual int ConcreteAdditionalEvent { get; set; }
        public virtual int ConcreteProfileId { get; set; }
        public virtual Guid ConcreteEmployeeId { get; set; }

        public virtual string JsonSettings { get; set; }

        /// <summary>
        /// Each read deserializes a new object, so changing the returned object leaves JsonSettings
        /// untouched.
        /// </summary>
        public virtual AdditionalEventSettings Settings =>
            string.IsNullOrWhiteSpace(JsonSettings)
                ? null
                : JsonSerializer.DeserializeFromString<AdditionalEventSettings>(JsonSettings);

        /// <summary>
        /// Replaces JsonSettings with the serialized form of settings, including type information
        /// for interface-typed items.
        /// </summary>
        public virtual void UpdateSettings(AdditionalEventSettings settings)
        {
            if (settings == null)
            {
                JsonSettings = null;
            }

            // IncludeTypeInfo is enabled in a scope of this call only, so the global ServiceStack
            // setting is left alone. Type info lets MaterialThemes items, typed
            // as an interface, deserialize back to concrete types.
            using (JsConfig.With(new Config { IncludeTypeInfo = true }))
            {
                JsonSettings = JsonSerializer.SerializeToString(settings);
            }
        }

        /// <summary>
        /// Returns a copy with every theme's passed state reset and leaves the stored JSON
        /// unchanged; returns null when nothing is stored.
        /// </summary>
        public virtual AdditionalEventSettings GetEmptySettings()
        {
            if (string.IsNullOrWhiteSpace(JsonSettings))
            {
                return null;
            }

            var settings = JsonSerializer.DeserializeFromString<AdditionalEventSettings>(JsonSettings);
            settings.ResetPassed();

            return settings;
        }
    }
}
