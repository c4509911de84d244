// Stand-in for the LZMA SDK's SevenZipHelper (SevenZip.Compression.LZMA), which no package registry serves.
// Same data layout as the SDK's helper: 5 LZMA property bytes, the uncompressed size as 8 bytes little-endian,
// then the LZMA stream. The coding itself is handed on to SharpCompress's LzmaStream.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public static class SevenZipHelper
    {
        public static byte[] Compress(byte[] data)
        {
            MemoryStream body = new MemoryStream();
            byte[] properties;
            using (LzmaStream encoder = new LzmaStream(new LzmaEncoderProperties(), false, body))
            {
                encoder.Write(data, 0, data.Length);
                properties = encoder.Properties;
            }

            MemoryStream output = new MemoryStream();
            output.Write(properties, 0, 5);
            long size = data.Length;
            for (int i = 0; i < 8; i++)
            {
                output.WriteByte((byte)(size >> (8 * i)));
            }
            byte[] compressed = body.ToArray();
            output.Write(compressed, 0, compressed.Length);
            return output.ToArray();
        }

        public static byte[] Decompress(byte[] data)
        {
            if (data.Length < 13)
            {
                throw new ArgumentException("input .lzma is too short");
            }
            byte[] properties = new byte[5];
            Array.Copy(data, 0, properties, 0, 5);
            long size = 0;
            for (int i = 0; i < 8; i++)
            {
                size |= ((long)data[5 + i]) << (8 * i);
            }

            byte[] result = new byte[size];
            using (MemoryStream input = new MemoryStream(data, 13, data.Length - 13))
            using (LzmaStream decoder = new LzmaStream(properties, input, data.Length - 13, size))
            {
                int read = 0;
                while (read < result.Length)
                {
                    int count = decoder.Read(result, read, result.Length - read);
                    if (count <= 0)
                    {
                        throw new EndOfStreamException("LZMA stream ends before its size");
                    }
                    read += count;
                }
            }
            return result;
        }
    }
}
