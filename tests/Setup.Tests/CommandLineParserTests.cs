/*
 * Switches must start with "/", match their names in any case and split at the first "=", so
 * "C:\a=b" stays whole. A bare "/" and a word without a slash give nothing, "/Lang=" alone has no
 * value, and with "/Lang=" then "/lang=de", "de" is read.
 */
using taldario.PDFCreator.Setup.Shared;
using Xunit;

namespace Setup.Tests
{
    public class CommandLineParserTests
    {
        [Fact]
        public void Switches_AreReadCaseInsensitivelyWithOrWithoutValue()
        {
            var parser = new CommandLineParser(new[] { "/VERYSILENT", "/Dir=C:\\a=b", "/Lang=", "NoSlash", "/", "/lang=de" });

            Assert.True(parser.HasArgument("VerySilent"));
            Assert.False(parser.HasArgumentWithValue("VerySilent"));
            Assert.Equal("C:\\a=b", parser.GetArgument("dir"));
            Assert.Equal("de", parser.GetArgument("Lang"));
            Assert.False(parser.HasArgument("NoSlash"));
            Assert.Null(parser.GetArgument("Components"));
            Assert.False(new CommandLineParser(new[] { "/Lang=" }).HasArgumentWithValue("Lang"));
        }
    }
}
