/*
 * Each property is bound to one Setting row by its ConfigKey, and that key string is the row's
 * assigned id. Renaming a key therefore means a value already stored is no longer found under the
 * new key. All keys share the competition/ prefix, and bools, ints, a Guid and the CompetitionType
 * enum are stored side by side.
 */
using System;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Configuration
{
    /// <summary>
    /// The node's competition settings in the Setting table (Config.Get/Set): whether a competition
    /// is running and on which material, and how it runs (the competition settings form). The
    /// competition plug-in keeps them; materials in a running competition are not deleted.
    /// </summary>
    [SettingsContainer]
    public class CompetitionConfiguration
    {
        [ConfigKey("competition/active")]
        public bool Active { get; set; }

        /// <summary>
        /// Names the competition's material by its Guid rather than by a database id.
        /// </summary>
        [ConfigKey("competition/material-guid")]
        public Guid MaterialGuid { get; set; }

        [ConfigKey("competition/type")]
        public CompetitionType Type { get; set; }

        [ConfigKey("competition/group-id")]
        public int GroupId { get; set; }

        [ConfigKey("competition/time")]
        public int Time { get; set; }

        /// <summary>
        /// Answer shuffling and question shuffling are separate switches, so either can be on
        /// without the other.
        /// </summary>
        [ConfigKey("competition/shuffle-answers")]
        public bool ShuffleAnswers { get; set; }

        [ConfigKey("competition/shuffle-questions")]
        public bool ShuffleQuestions { get; set; }

        [ConfigKey("competition/show-errors")]
        public bool ShowErrors { get; set; }

        [ConfigKey("competition/show-place")]
        public bool ShowPlace { get; set; }

        [ConfigKey("competition/show-number")]
        public bool ShowNumber { get; set; }

        [ConfigKey("competition/show-chart-on-time-end")]
        public bool ShowChartOnTimeEnd { get; set; }

        [ConfigKey("competition/show-axis-on-top")]
        public bool ShowAxisOnTop { get; set; }

        [ConfigKey("competition/vertical-names")]
        public bool VerticalNames { get; set; }

        [ConfigKey("competition/auto-awake")]
        public bool AutoAwake { get; set; }

        /// <summary>
        /// This and the following timing values are plain ints with no unit recorded here, so any
        /// code writing them must use the unit the competition plug-in reads them in.
        /// </summary>
        [ConfigKey("competition/prepare-for-answer-timeout")]
        public int PrepareForAnswerTimeout { get; set; }

        [ConfigKey("competition/answer-has-been-given-timeout")]
        public int AnswerHasBeenGivenTimeout { get; set; }

        [ConfigKey("competition/answer-blinking-timeout")]
        public int AnswerBlinkingTimeout { get; set; }

        [ConfigKey("competition/answer-correctness-highlighting-timeout")]
        public int AnswerCorrectnessHighlightingTimeout { get; set; }

        [ConfigKey("competition/next-step-countdown-duration")]
        public int NextStepCountdownDuration { get; set; }

        [ConfigKey("competition/failed-answer-has-been-given-timeout")]
        public int FailedAnswerHasBeenGivenTimeout { get; set; }
    }
}
