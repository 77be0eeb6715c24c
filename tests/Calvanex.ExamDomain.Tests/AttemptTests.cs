using System;
using Xunit;

namespace Calvanex.ExamDomain.Tests
{
    public class AttemptTests : IDisposable
    {
        private readonly ExamDatabase _database = new ExamDatabase();

        public void Dispose()
        {
            _database.Dispose();
        }

        [Fact]
        public void Schema()
        {
        }
    }
}
