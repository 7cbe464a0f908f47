using System;

namespace App
{
    /// <summary>
    /// The hidden string table. It is not in the build, so every read fails with the offset
    /// that was asked for.
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string ReadString(int offset)
        {
            throw new InvalidOperationException("The string table is not in the build: offset " + offset + " cannot be read.");
        }
    }
}
