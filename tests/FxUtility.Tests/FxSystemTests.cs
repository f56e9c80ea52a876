using System.IO;
using CymeFen.FxUtility;
using Xunit;

namespace FxUtility.Tests
{
    public class FxSystemTests
    {
        [Fact]
        public void TempFileIsCreatedInTempFolder()
        {
            FxSystem fx = new FxSystem();
            string file = fx.GetTempFile();
            Assert.True(File.Exists(file));
        }
    }
}
