using System.IO;

namespace App
{
    /// <summary>
    /// Reads the packed constant table that Constants loads at start. The table is not in the
    /// build and nothing is decoded: every read gives an empty array, so each read of a hidden
    /// constant fails where it happens.
    /// </summary>
    internal static class ResourceDecompressor
    {
        internal static byte[] ReadResourceBytes(int offset, Stream stream)
        {
            return new byte[0];
        }
    }
}
