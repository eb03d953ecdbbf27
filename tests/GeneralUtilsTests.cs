using QuadaRoNetworkLibrary;
using Xunit;

namespace BelnoVio.Tests
{
    // the build rules that decide whether a row shows "version required", what it shows, and which page its button opens
    public class GeneralUtilsTests
    {
        [Theory]
        [InlineData("8.0.9", "8.0.10", -1)]   // parts compare as numbers, not as text
        [InlineData("9.0", "8.10.3", 1)]      // the first differing part decides
        [InlineData("8.1", "8.1.0", 0)]       // a missing part counts as 0
        [InlineData("8.1", "8.1.0.1", -1)]
        public void CompareBuild_ComparesPartByPartAsNumbers(string current, string min, int expectedSign)
        {
            // Only the sign is compared, so any negative or positive size that CompareBuild
            // returns passes.
            Assert.Equal(expectedSign, System.Math.Sign(GeneralUtils.CompareBuild(current, min)));
        }

        [Theory]
        [InlineData("8.10.12.345", "Version 8.10", "Update 12")]
        [InlineData("8.1", "Version 8.1", "Update 0")]
        public void BuildFormatter_SplitsVersionAndUpdate(string build, string version, string update)
        {
            // A missing update part shows as 0, and any part after the third is dropped.
            Assert.Equal(new[] { version, update }, GeneralUtils.BuildFormatter(build));
        }

        [Theory]
        [InlineData("8.1.3", "8.1.7.2", false)]   // only the update differs: the update manager is enough
        [InlineData("8.1.3", "8.2.3", true)]
        [InlineData("8.1.3", "9.1.3", true)]
        public void IsBuildDifferentVersion_ComparesMajorAndMinor(string build, string otherBuild, bool expected)
        {
            Assert.Equal(expected, GeneralUtils.IsBuildDifferentVersion(build, otherBuild));
        }
    }
}
