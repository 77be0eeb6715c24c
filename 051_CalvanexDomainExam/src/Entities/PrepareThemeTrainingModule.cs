/*
 * Tracks a training module's two passed flags and whether it has a SCORM part, and derives its
 * passed state and counts from them. GetForeignLinks always returns a new empty list.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.Entities
{
    public class PrepareThemeTrainingModule
    {
        public bool IsTrainingHasScorm { get; set; }

        public bool IsScormModulePassed { get; set; }

        public bool IsTrainingModulePassed { get; set; }

        public void Pass()
        {
            IsScormModulePassed = true;
            IsTrainingModulePassed = true;
        }

        /// <summary>
        /// The SCORM flag matters only when the module has a SCORM part. The training flag is
        /// required in every case.
        /// </summary>
        public bool IsPassed()
        {
            return ((IsTrainingHasScorm && IsScormModulePassed) || (!IsTrainingHasScorm)) && IsTrainingModulePassed;
        }

        public void ResetPassed()
        {
            IsScormModulePassed = false;
            IsTrainingModulePassed = false;
        }

        /// <summary>
        /// The total is 1, or 2 with a SCORM part. The passed count adds each passed flag and
        /// ignores the SCORM flag when there is no SCORM part. Example: with a SCORM part and only
        /// training passed, the result is 1 of 2.
        /// </summary>
        public int ModulesCount(bool onlyPassed = false)
        {
            if (onlyPassed == false)
            {
                return 1 + (IsTrainingHasScorm ? 1 : 0);
            }

            return Convert.ToInt32(IsTrainingModulePassed) +
                    (IsTrainingHasScorm ?
                        Convert.ToInt32(IsScormModulePassed) :
                        0);
        }

        public IEnumerable<ForeignLink> GetForeignLinks()
        {
            var links = new List<ForeignLink>();

            return links;
        }
    }
}
