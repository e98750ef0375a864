using Xunit;

namespace RenbeBex.Tests
{
    public class BuildTests
    {
        [Fact]
        public void AppAssemblyLoads() => Assert.Equal("RenbeBex", typeof(RenbeBex.Models.NotifyPropertyChange).Assembly.GetName().Name);
    }
}
