/*
 * Trials of raw deflate compression and decompression with Ionic.Zlib. Start inflates a fixed
 * input file into a fixed output file. TestZip reads a whole file, decodes and re-encodes it as
 * UTF-16, then deflates it. Test logs a compressed string as Base64.
 */
using System;
using System.IO;
using System.Text;
using Ionic.Zlib;
using UnityEngine;

public class ZlibTest : MonoBehaviour
{
	public static string restored = String.Empty;
	public static byte[] compressed;

	void Start()
	{
		TestUnzip();

		TestDecrypt();
	}

	public static void TestDecrypt()
	{

	}

	public static void Test()
	{
		string testString = ".................................";

		DebugEx.Log(System.Convert.ToBase64String(DeflateStream.CompressString(testString)));
	}

	public static void TestZip()
	{
		using (FileStream fs = File.OpenRead("D:/Test/ItemInfoz.json"))
		{
			using (FileStream output = File.OpenWrite("D:/Test/ItemInfozDeflateUnicode"))
			{
				// Disposing the DeflateStream writes the last compressed bytes to output before
				// the outer using closes that file.
				using (DeflateStream df = new DeflateStream(output, CompressionMode.Compress))
				{
					using (MemoryStream ms = new MemoryStream())
					{
						// Buffers the whole input in memory in 1024-byte chunks, because the text
						// decoding needs all the bytes at once.
						byte[] data = new byte[1024];
						int len;
						while ((len = fs.Read(data, 0, data.Length)) != 0)
						{
							ms.Write(data, 0, len);
						}

						// Reads the bytes as UTF-16 and re-encodes them as UTF-16, so the output is
						// not UTF-8.
						string str = Encoding.Unicode.GetString(ms.ToArray());
						byte[] utf16Data = Encoding.Unicode.GetBytes(str);
						df.Write(utf16Data, 0, utf16Data.Length);
					}
				}
			}
		}
	}

	public static void TestUnzip()
	{
		using (FileStream fs = File.OpenRead("D:/Test/222.zip"))
		{
			using (DeflateStream df = new DeflateStream(fs, CompressionMode.Decompress))
			{
				using (FileStream output = File.OpenWrite("D:/Test/inflate222"))
				{
					byte[] data = new byte[1024];

					int len;
					// Copies the inflated data in 1024-byte chunks until Read returns 0 at the end
					// of the stream.
					while ((len = df.Read(data, 0, data.Length)) != 0)
					{
						output.Write(data, 0, len);
					}
				}
			}
		}
	}
}
