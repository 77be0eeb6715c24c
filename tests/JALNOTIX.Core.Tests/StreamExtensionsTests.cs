using System.IO;
using System.Linq;
using System.Text;
using JALNOTIX.Core.Extensions;
using Xunit;

namespace JALNOTIX.Core.Tests
{
    public class StreamExtensionsTests
    {
        [Fact]
        public void GetCsvLines_SkipsBlankLines()
        {
            var stream = new MemoryStream(Encoding.UTF8.GetBytes("a;1\n\nb;2\n  \n"));

            var lines = stream.GetCsvLines(Encoding.UTF8);

            Assert.Equal(new[] { "a;1", "b;2" }, lines.OrderBy(l => l.Key).Select(l => l.Value));
        }

        [Fact]
        public void GetColumns_ReadsAnEmptyQuotedFieldAsEmpty()
        {
            Assert.Equal(new[] { "a", "", "b" }, "a;\"\";b".GetColumns(';'));
        }
    }
}
