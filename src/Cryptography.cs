using System;
using System.Text;

/// <summary>
/// The protocol's own text encoding, used on the JSON before zipping and after unzipping. Each
/// UTF-8 byte is mixed with a mask that changes with its position, and the bytes are written as
/// Base64, whose alphabet has no quote character, so the text survives the quote stripping in
/// NetworkManager. Decrypt(Encrypt(s)) gives s back.
/// </summary>
public class Cryptography
{
	private const byte firstMask = 0x5A;

	public static string Encrypt(string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		Mix(bytes);
		return Convert.ToBase64String(bytes);
	}

	/// <summary>
	/// Text that is not Base64 (for example a plain error page) gives an empty string, which the
	/// JSON parser then reads as no reply.
	/// </summary>
	public static string Decrypt(string text)
	{
		byte[] bytes;
		try
		{
			bytes = Convert.FromBase64String(text.Trim());
		}
		catch (FormatException)
		{
			return string.Empty;
		}
		Mix(bytes);
		return Encoding.UTF8.GetString(bytes);
	}

	/// <summary>
	/// XOR with the running mask; doing it twice restores the bytes.
	/// </summary>
	private static void Mix(byte[] bytes)
	{
		byte mask = firstMask;
		for (int i = 0; i < bytes.Length; i++)
		{
			bytes[i] ^= mask;
			mask = (byte)(mask * 13 + 7);
		}
	}
}
