using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Xunit;

namespace Calvanex.Catalogue.Tests
{
    /// <summary>
    /// The course code and version that the catalogue reads from a material's course number.
    /// </summary>
    public class CatalogueServiceTests
    {
        [Theory]
        [InlineData("ABC123.4", "ABC123", 4)]
        [InlineData("ABC1232", "ABC123", 2)]
        [InlineData("ABC123", "ABC123", 0)]
        public void GetCodeAndVersion_SplitsTheCourseNumber(string courseNumber, string code, int version)
        {
            Assert.Equal((code, version), CatalogueService.GetCodeAndVersion(courseNumber));
        }
    }
}
