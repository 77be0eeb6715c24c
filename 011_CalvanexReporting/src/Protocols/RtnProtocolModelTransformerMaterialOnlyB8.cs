/*
 * Narrows the RTN protocol's material list to the materials whose exam attempts cover an area in
 * section Б.8, keeping the order of the base list.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Reporting.Protocols
{
    public class RtnProtocolModelTransformerMaterialOnlyB8 : RtnProtocolModelTransformer
    {
        protected override IList<MetaMaterial> GetMaterials(ICollection<ExamAttemptSchema> attempts)
        {
            var defaultMaterials = base.GetMaterials(attempts);

            // Maps each test code to the exam areas of all attempts on that test, after skipping
            // attempts whose test has an empty unique id.
            var materialsToAreaCodes = attempts
                .Where(a => a.Test.UniqueId != Guid.Empty)
                .Select(a => new { Code = a.Test.Code, ExamAreas = a.ExamAreas })
                .GroupBy(e => e.Code)
                .ToDictionary(e => e.Key, e => e.SelectMany(a => DeserializeExamAreas(a.ExamAreas)));

            var filteredMaterialsCodes = new List<MetaMaterial>();

            foreach (var item in defaultMaterials)
            {
                // Materials whose code has no entry in the map are dropped.
                if (materialsToAreaCodes.ContainsKey(item.Code))
                {
                    List<string> flattenedAreaCodes = new List<string>();
                    foreach (string areaCode in materialsToAreaCodes[item.Code])
                    {
                        // Only the text before the last dot is compared. "Б.8.3" becomes "Б.8" and
                        // matches, while "Б.8" itself becomes "Б" and "Б.8.3.1" becomes "Б.8.3",
                        // so neither of those matches. A code with no dot is compared whole.
                        int dotPosition = areaCode.LastIndexOf('.');
                        if (dotPosition == -1)
                        {
                            flattenedAreaCodes.Add(areaCode);
                        }
                        else
                            flattenedAreaCodes.Add(areaCode.Substring(0, dotPosition));
                    }
                    if (flattenedAreaCodes.Contains("Б.8"))
                        filteredMaterialsCodes.Add(item);
                }
            }

            return filteredMaterialsCodes;
        }
    }
}
