namespace App
{
    /// <summary>
    /// The names the rest of the code reads the packed table under, each forwarding to one of
    /// the readers in Constants.cs, and the plain named constants of the settings cache.
    /// </summary>
    internal sealed partial class Constants
    {
        /// <summary>Name of the settings cache file in isolated storage.</summary>
        internal const string CACHE_COOKIES_XML_FILENAME = "CacheCookies.xml";

        /// <summary>
        /// Passed as resetDefaults when the stored settings cannot be read, so that they are
        /// written back with their defaults.
        /// </summary>
        internal const bool APP_DEBUG_MODE = true;

        internal const bool NO_CACHE = false;

        internal const bool DEBUG_MODE = false;

        internal const bool REMOVE_CACHED_FILES = false;

        internal const bool TEST_CSO_CALL = false;

        internal const bool INDENT_FORMAT = true;

        /// <summary>Default DataBaseType; LoadSettings accepts 0 to 2.</summary>
        internal const int DB_TYPE_CISCO = 0;

        internal static int Get(int offset) { return ReadInt32(offset); }

        internal static int GetInt(int offset) { return ReadInt32(offset); }

        internal static int GetInt32(int offset) { return ReadInt32(offset); }

        internal static int GetValue(int offset) { return ReadInt32(offset); }

        internal static int ReadInt(int offset) { return ReadInt32(offset); }

        internal static double GetDouble(int offset) { return ReadDouble(offset); }

        internal static void FillArray(int[] target, int offset) { CopyBlock(target, offset); }
    }
}
