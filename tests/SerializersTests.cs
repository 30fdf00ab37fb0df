using System.IO;
using System.Linq;
using Serializers;
using Xunit;

namespace GameplayTimeTracker.Tests
{
    public class SerializersTests
    {
        [Fact]
        public void Placeholder()
        {
            Assert.True(true);
        }
    }
}
