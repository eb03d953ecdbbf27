using System;
using System.Linq;
using System.Reflection;

namespace QuadaRoNetworkLibrary
{
    /// <summary>
    /// rules on the dotted build numbers of the platform (major.minor.update...).
    /// </summary>
    public static class GeneralUtils
    {
        /// <summary>
        /// compares two builds part by part as numbers, a missing part counting as 0:
        /// negative when current is older than min, 0 when they are equal, positive when it is newer.
        /// </summary>
        public static int CompareBuild(string current, string min)
        {
            int[] currentParts = BuildParts(current);
            int[] minParts = BuildParts(min);
            for (int i = 0; i < Math.Max(currentParts.Length, minParts.Length); i++)
            {
                int result = BuildPart(currentParts, i).CompareTo(BuildPart(minParts, i));
                if (result != 0)
                    return result;
            }
            return 0;
        }

        /// <summary>
        /// the texts shown for a required build: the version (major.minor) and the update (the third number).
        /// </summary>
        public static string[] BuildFormatter(string build)
        {
            int[] parts = BuildParts(build);
            return new string[]
            {
                string.Format("Version {0}.{1}", BuildPart(parts, 0), BuildPart(parts, 1)),
                string.Format("Update {0}", BuildPart(parts, 2))
            };
        }

        /// <summary>
        /// true when the two builds differ in major.minor, so that a new platform must be downloaded.
        /// </summary>
        public static bool IsBuildDifferentVersion(string build, string otherBuild)
        {
            int[] parts = BuildParts(build);
            int[] otherParts = BuildParts(otherBuild);
            return BuildPart(parts, 0) != BuildPart(otherParts, 0) || BuildPart(parts, 1) != BuildPart(otherParts, 1);
        }

        /// <summary>
        /// the full build of the running program.
        /// </summary>
        public static string GetActiveConfigurationFull()
        {
            return Assembly.GetEntryAssembly().GetName().Version.ToString();
        }

        private static int[] BuildParts(string build)
        {
            return build.Split('.').Select(int.Parse).ToArray();
        }

        private static int BuildPart(int[] parts, int index)
        {
            return index < parts.Length ? parts[index] : 0;
        }
    }
}
