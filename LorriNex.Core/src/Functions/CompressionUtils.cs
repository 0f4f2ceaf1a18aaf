/*
 * Turns strings into base64 text of gzip data preceded by a 4-byte length of the original UTF-8
 * bytes, and back again. Compress writes the length and then the gzip stream, and Decompress reads
 * the length first to size its output buffer before inflating into it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace LorriNex.Core.Functions
{
    public static class CompressionUtils
    {
        public static string Decompress(string input)
        {
            var bytes = Convert.FromBase64String(input);

            var result = Decompress(bytes);
            return Encoding.UTF8.GetString(result);
        }

        public static string Compress(string input)
        {
            var bytes = Encoding.UTF8.GetBytes(input);

            var compressed = Compress(bytes);

            return Convert.ToBase64String(compressed);
        }

        private static byte[] Decompress(byte[] input)
        {
            using var source = new MemoryStream(input);
            var lengthBytes = new byte[4];
            source.Read(lengthBytes, 0, 4);

            // The prefix is read in BitConverter's machine byte order, which matches how Compress
            // writes it.
            var length = BitConverter.ToInt32(lengthBytes, 0);
            using var decompressionStream = new GZipStream(source,
                CompressionMode.Decompress);
            var result = new byte[length];
            // With throwOnEndOfStream false, a stream that ends early leaves the remaining bytes
            // zero, and those zeros are decoded into the string too.
            decompressionStream.ReadAtLeast(result, length, false);
            return result;
        }

        private static byte[] Compress(byte[] input)
        {
            using var result = new MemoryStream();
            var lengthBytes = BitConverter.GetBytes(input.Length);
            result.Write(lengthBytes, 0, 4);

            // Disposing the gzip stream writes its trailer and also closes the MemoryStream, which
            // ToArray can still read after closing.
            using (var compressionStream = new GZipStream(result,
                CompressionMode.Compress))
            {
                compressionStream.Write(input, 0, input.Length);
                compressionStream.Flush();
            }

            return result.ToArray();
        }
    }
}
