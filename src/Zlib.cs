/*
 * Compresses and decompresses byte arrays with raw DEFLATE from Ionic.Zlib, entirely in memory and
 * with no shared state between calls.
 */
using System.Linq;

using System.IO;
using Ionic.Zlib;

using UnityEngine;

public class Zlib
{
    public Zlib()
    {
    }

    public static byte[] Zip(byte[] input)
    {
        byte[] outputBytes = null;

        using(MemoryStream ms = new MemoryStream())
        {
            // The DeflateStream has to be disposed before ms.ToArray so that it flushes its final
            // block; reading earlier would return truncated data.
            using(DeflateStream outputStream = new DeflateStream(ms, CompressionMode.Compress))
            {
                outputStream.Write(input, 0, input.Length);
            }

            outputBytes = ms.ToArray();
        }

        return outputBytes;
    }

    public static byte[] Unzip(byte[] input)
    {
        byte[] outputBytes = null;

        using(MemoryStream inputStream = new MemoryStream(input))
        {
            using(DeflateStream unzipStream = new DeflateStream(inputStream, CompressionMode.Decompress))
            {
                using(MemoryStream outputStream = new MemoryStream())
                {
                    int count; 
                    byte[] buf = new byte[1024];

                    // Copies in 1024-byte chunks until Read returns 0, so the output size need not
                    // be known in advance.
                    while((count = unzipStream.Read(buf, 0, buf.Length)) > 0)
                    {
                        outputStream.Write(buf, 0, count);
                    }

                    outputBytes = outputStream.ToArray();
                }
            }
        }

        return outputBytes;
    }
}
