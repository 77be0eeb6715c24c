/*
 * Replaces either of two exam areas in a profile with one new area, then removes duplicates, and
 * prefixes the name when a single area remains.
 */
using System.Linq;
using System;

namespace Calvanex.UpdatePolicies.From_5_4_3_2_To_5_4_5
{
    public class MergeTwoExamAreasStrategy : IProfileExamAreasChangeStrategy
    {
        protected readonly string _areaToMerge1;
        protected readonly string _areaToMerge2;
        protected readonly string _newArea;

        public MergeTwoExamAreasStrategy(string areaToMerge1, string areaToMerge2, string newArea)
        {
            _areaToMerge1 = areaToMerge1.Trim();
            _areaToMerge2 = areaToMerge2.Trim();
            _newArea = newArea.Trim();
        }

        public bool TryChanged(Profile_5_4_3_To_5_4_5 profile, ref string[] currentProfileAreas)
        {
            bool areasMerged = false;
            // Replaces every match, not just the first. For example, merging A and B into N turns
            // [A, B, C] into [N, N, C].
            for (var i = 0; i < currentProfileAreas.Length; i++)
            {
                var area = currentProfileAreas[i].Trim();
                if (!IsAreaNotToMerge(area))
                {
                    currentProfileAreas[i] = _newArea;
                    areasMerged = true;
                }
            }

            // Distinct runs even when nothing matched, and it compares the untrimmed strings, so
            // only exact duplicates collapse. In the example above, the result is [N, C].
            currentProfileAreas = currentProfileAreas.Distinct().ToArray();
            if (areasMerged && currentProfileAreas.Length == 1)
            {
                profile.Name = _newArea + " (" + profile.Name + ")";
            }

            return areasMerged;
        }

        /// <summary>
        /// Virtual, so a subclass can change which trimmed areas count as merge targets.
        /// </summary>
        protected virtual bool IsAreaNotToMerge(string area)
        {
            return area != _areaToMerge1 && area != _areaToMerge2;
        }
    }
}
