/*
 * Checks how an update policy merges section declarations from an old config into a new one. A
 * small subclass exposes the policy base's MergeSections so it can be called directly on two
 * parsed documents.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Calvanex.Briefing.Tests
{
    /// <summary>
    /// The briefing update policies' merge of an old config's sections into the new config.
    /// </summary>
    public class ConfigMergeTests
    {
        /// <summary>
        /// Ensure runs first so the platform's root is fixed before the policy base is used.
        /// </summary>
        public ConfigMergeTests()
        {
            Installation.Ensure();
        }

        /// <summary>
        /// Only opens up MergeSections for the test.
        /// </summary>
        private class MergingPolicy : Calvanex.Briefing.UpdatePolicies.PolicyBase
        {
            public void Merge(XDocument newConfig, XDocument oldConfig) => MergeSections(newConfig, oldConfig);
        }

        [Fact]
        public void SectionsOutsideAnyGroup_AreMergedIntoTheNewConfigSections()
        {
            var newConfig = XDocument.Parse("<configuration><configSections><section name=\"a\" type=\"A\" /></configSections></configuration>");
            // The old config repeats "a" and also declares "b", which the new config lacks.
            var oldConfig = XDocument.Parse("<configuration><configSections><section name=\"a\" type=\"A\" /><section name=\"b\" type=\"B\" /></configSections></configuration>");

            new MergingPolicy().Merge(newConfig, oldConfig);

            // The merge adds to the existing configSections element rather than adding a second
            // one.
            Assert.Single(newConfig.Descendants("configSections"));
            // "a" is not duplicated and "b" is appended after it, so the order is the new config's
            // sections first.
            Assert.Equal(new[] { "a", "b" }, newConfig.Root.Element("configSections").Elements("section").Select(s => (string)s.Attribute("name")));
        }
    }
}
