using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// An additional event (by id and name) that a profile (by id and name) requires, with the
    /// event's type and its JSON settings (AdditionalEventSettings).
    /// </summary>
    public class ProfileAdditionalEvent
    {
        /// <summary>
        /// Two rows are the same when they join the same event name to the same profile name with
        /// the same type and settings (ids differ from node to node).
        /// </summary>
        public static readonly IEqualityComparer<ProfileAdditionalEvent> DisconnectedProfileAdditionalEventComparer = new NameComparer();

        public virtual int ProfileId { get; set; }

        public virtual string ProfileName { get; set; }

        public virtual int AdditionalEventId { get; set; }

        public virtual string AdditionalEventName { get; set; }

        public virtual int AdditionalEventType { get; set; }

        public virtual string AdditionalEventJsonSettings { get; set; }

        private class NameComparer : IEqualityComparer<ProfileAdditionalEvent>
        {
            public bool Equals(ProfileAdditionalEvent x, ProfileAdditionalEvent y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (x == null || y == null) return false;
                return x.ProfileName == y.ProfileName && x.AdditionalEventName == y.AdditionalEventName
                    && x.AdditionalEventType == y.AdditionalEventType && x.AdditionalEventJsonSettings == y.AdditionalEventJsonSettings;
            }

            public int GetHashCode(ProfileAdditionalEvent obj)
            {
                return (obj.ProfileName ?? string.Empty).GetHashCode() ^ (obj.AdditionalEventName ?? string.Empty).GetHashCode();
            }
        }
    }
}
