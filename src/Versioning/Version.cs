/*
 * Holds a three-part version, parses it from a text resource and packs it into one int for
 * ordering. Load reads the resource asset and hands its text to GetVersionFromString, which fills
 * the struct through an anchored regex. Any failure in that path yields the default 0.0.0.
 * GetVersionAsNumber gives minor three decimal digits and major five above build, so IsLowerThan
 * orders correctly only while build stays below 1000 and minor below 100.
 */
using System.Text.RegularExpressions;
using UnityEngine;

namespace Versioning {
	public struct Version
	{
        public const string VERSION_FILE_NAME = "Config/Version";
        public const string VERSION_FILE_NAME_RESOURCES = "Assets/Resources/Config/Version.txt";

		/// <summary>
		/// Accepts exactly three dot-separated digit groups, for example "1.2.3"; a prefix, a
		/// suffix or a fourth part makes the match fail.
		/// </summary>
		static Regex rexVersionNumber = new Regex (@"^(?<major>[0-9]+)\.(?<minor>[0-9]+)\.(?<build>[0-9]+)$");
        
        const int BUILD_DIGITS = 3;
        const int MINOR_DIGITS = 2;
        const int MINIMUM_MAJOR_DIGITS = 1;
		const int ALL_DIGITS = 6; // = BUILD_DIGITS + MINOR_DIGITS + MINIMUM_MAJOR_DIGITS;

		public int major;
		public int minor;
		public int build;


		public Version(int major, int minor, int build)
		{
			this.major = major;
			this.minor = minor;
			this.build = build;
		}

		public int VersionAsNumber {
			get {
				return GetVersionAsNumber(major, minor, build);
			}
		}

        public string ToMajorMinorString()
        {
            return string.Format("{0}.{1}", major, minor);
        }

        public string ToPaddedShortString()
        {
            return string.Format("{0}.{1:D" + MINOR_DIGITS + "}", major, minor);
        }

        public override string ToString()
		{
			return string.Format("{0}.{1}.{2}", major, minor, build);
		}

        public string ToPaddedString()
        {
            // Zero-pads minor and build to their digit widths, so 1.2.3 becomes "1.02.003".
            return string.Format("{0}.{1:D" + MINOR_DIGITS + "}.{2:D" + BUILD_DIGITS + "}", major, minor, build);
        }

		public static int GetVersionAsNumber(int major, int minor, int build)
		{
			// Example: 1.2.3 gives 1*100000 + 2*1000 + 3 = 102003. A major above 21474 overflows
			// int.
			return major * ShiftBy(BUILD_DIGITS + MINOR_DIGITS) + minor  * ShiftBy(BUILD_DIGITS) + build;
		}

		public int GetAsNumber()
		{
            return GetVersionAsNumber(major, minor, build);
		}

		static int ShiftBy(int e)
		{
			// Mathf.Pow works in float and is cast back; the powers used here are at most 10^5,
			// which float represents exactly.
			return (int) Mathf.Pow(10, e);
		}

		public bool IsLowerThan(Version other)
		{
			return GetAsNumber() < other.GetAsNumber();
		}

		public static Version Load()
		{
		    TextAsset versionAsset = Resources.Load<TextAsset>(VERSION_FILE_NAME);
            try
		    {
		        // A missing asset leaves versionAsset null, and the resulting exception lands in
		        // the catch just like a parse error.
		        return GetVersionFromString(versionAsset.text);
		    }
		    catch
		    {
                return new Version();
            }
		}

		public static void Save(Version version)
		{
		}

		public static Version GetVersionFromString(string versionString)
		{
			Version version = new Version();
			Match parsedMatch = rexVersionNumber.Match(versionString);
			if (parsedMatch.Success) {
				version.major 	= int.Parse(parsedMatch.Groups["major"].Value);
				version.minor 	= int.Parse(parsedMatch.Groups["minor"].Value);
				version.build 	= int.Parse(parsedMatch.Groups["build"].Value);
			}
			else {
                // Callers other than Load see this exception directly.
                throw new System.ArgumentException("Could not be parsed as version string: " + versionString);
            }
			return version;
		}
	}
}
