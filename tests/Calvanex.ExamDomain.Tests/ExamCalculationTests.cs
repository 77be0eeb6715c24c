/*
 * Each test here builds domain objects in memory and checks one computed result. The JsConfig test
 * changes a global setting, so it puts the old value back in finally.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.Scorm;
using ServiceStack.Text;
using Xunit;

namespace Calvanex.ExamDomain.Tests
{
    /// <summary>
    /// Percentages, protocol number order and event settings of the exam domain, without a database.
    /// </summary>
    public class ExamCalculationTests
    {
        [Fact]
        public void ScormPercent_OfExactRatio_IsNotTruncatedBelowIt()
        {
            var exam = new ScormExam
            {
                ExamAttempts = new List<ScormAttempt> { new ScormAttempt { QuestionsCount = 100, ErrorsCount = 43 } }
            };

            // The ratio is (100 - 43) / 100 = 0.57. That is 56.999… as a double multiplied by 100,
            // so truncating it would give 56; the expected value is 57.
            Assert.Equal(57, exam.GetPercent(false, new[] { new ScormCourse { QuestionsCount = 100 } }));
        }

        [Fact]
        public void ProtocolNumbers_WithoutNumber_SortFirst()
        {
            var sorted = new List<string> { "10", null, "2", null, "1" };
            sorted.Sort(new ProtocolNumbersComparator());

            // Numbers sort by value, not as text: "10" comes after "2". Null numbers come first.
            Assert.Equal(new[] { null, null, "1", "2", "10" }, sorted);
        }

        [Fact]
        public void Readiness_OfSettingsWithoutThemes_IsZero()
        {
            // With no themes at all, the readiness percentage is 0.
            Assert.Equal(0, new AdditionalEventSettings().ReadinessPercentage());
        }

        [Fact]
        public void UpdatingSettings_StoresThemeTypes_AndLeavesGlobalTypeInfoOff()
        {
            // The global setting is saved, turned off, and restored in finally. With it off, the
            // theme's type name in JsonSettings can only come from UpdateSettings itself, and the
            // second assertion shows it left the global setting off.
            var includeTypeInfo = JsConfig.IncludeTypeInfo;
            JsConfig.IncludeTypeInfo = false;
            try
            {
                var result = new AdditionalEventResultSchema();
                result.UpdateSettings(new AdditionalEventSettings
                {
                    MaterialThemes = new List<IPassedMaterialTheme> { new PrepareCourseMaterialTheme { ThemeId = Guid.NewGuid() } }
                });

                Assert.Contains("PrepareCourseMaterialTheme", result.JsonSettings);
                Assert.False(JsConfig.IncludeTypeInfo);
            }
            finally
            {
                JsConfig.IncludeTypeInfo = includeTypeInfo;
            }
        }
    }
}
