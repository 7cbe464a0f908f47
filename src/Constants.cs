/*
 * Loads one embedded resource into a shared byte array in the static constructor, then decodes
 * values from that array at byte offsets the caller passes in. The fixed-size readers use
 * BitConverter, so their byte order follows the machine's. CopyBlock first reads a variable-size
 * length prefix, then copies that many bytes into an array.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace App
{
    internal sealed partial class Constants
    {
        internal static byte[] resourceBytes;

        static Constants()
        {
            if (resourceBytes == null)
            {
                // The resource name is kept Base64-encoded and is decoded as UTF-8 before the
                // manifest lookup.
                string resourceName = "Q1NUZW1wbGF0ZUFwcCU=";
                byte[] nameBytes = Convert.FromBase64String(resourceName);
                resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                resourceBytes = ResourceDecompressor.ReadResourceBytes(0, stream);
            }
        }

        public Constants()
        {
        }

        internal static int ReadInt32(int offset)
        {
            return BitConverter.ToInt32(resourceBytes, offset);
        }

        internal static long ReadInt64(int offset)
        {
            return BitConverter.ToInt64(resourceBytes, offset);
        }

        internal static float ReadSingle(int offset)
        {
            return BitConverter.ToSingle(resourceBytes, offset);
        }

        internal static double ReadDouble(int offset)
        {
            return BitConverter.ToDouble(resourceBytes, offset);
        }

        internal static void CopyBlock(Array target, int offset)
        {
            int length;
            byte lead = resourceBytes[offset];

            // The lead byte's top two bits choose the prefix size: 0x gives one byte, 10 gives
            // two, 11 gives four.
            if ((lead & 0x80) == 0)
            {
                // one-byte length
                length = lead;
                // For example, lead 0x05 gives length 5, with the data starting at the next byte.
                offset += 1;
            }
            else if ((lead & 0x40) == 0)
            {
                // two-byte length
                length = ((lead & ~0x80) << 8)
                       | resourceBytes[offset + 1];
                // For example, bytes 0x81 0x02 give (0x01 << 8) | 0x02 = 258.
                offset += 2;
            }
            else
            {
                // four-byte length
                length = ((lead & ~0xC0) << 24)
                       | (resourceBytes[offset + 1] << 16)
                       | (resourceBytes[offset + 2] << 8)
                       | resourceBytes[offset + 3];
                offset += 4;
            }

            // A zero length copies nothing and leaves target unchanged.
            if (length < 1)
            {
                return;
            }

            Buffer.BlockCopy(resourceBytes, offset, target, 0, length);
        }
    }
}
