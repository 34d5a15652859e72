/*
 * Checks that Program.Arguments counts the switches given, returns a non-null value for each of
 * them and null for one not given, and counts zero for an empty array.
 */
using Xunit;

namespace NoahDownLoader.Tests
{
    public class ArgumentsTests
    {
        [Fact]
        public void GivesBackTheSwitchesGivenAndNullForOthers()
        {
            Program.Arguments arguments = new Program.Arguments(new string[] { "-f", "install" });

            Assert.Equal(2, arguments.Count);
            Assert.NotNull(arguments["-f"]);
            Assert.NotNull(arguments["install"]);
            Assert.Null(arguments["-i"]);
            Assert.Equal(0, new Program.Arguments(new string[0]).Count);
        }
    }
}
