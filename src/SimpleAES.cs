/*
 * Wraps one Aes object set up with this class's fixed Key and Vector, so any instance can decrypt
 * what another encrypted. Text goes from UTF-8 through AES to Base64 on the way out, and back
 * along the same steps on the way in.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES with this class's key, so a string saved encrypted reads back the same.
/// </summary>
public class SimpleAES
{
	private static readonly byte[] Key = { 50, 162, 112, 39, 44, 69, 107, 50, 69, 235, 49, 158, 62, 121, 175, 157, 225, 94, 184, 162, 244, 114, 213, 101, 65, 107, 28, 173, 237, 182, 79, 193 };
	private static readonly byte[] Vector = { 146, 64, 191, 111, 23, 3, 113, 119, 231, 121, 221, 112, 79, 32, 114, 156 };

	private readonly Aes _aes;

	public SimpleAES ()
	{
		_aes = Aes.Create ();
		_aes.Key = Key;
		_aes.IV = Vector;
	}

	public string EncryptToString (string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes (text);
		// Aes.Create defaults to CBC mode with PKCS7 padding, so the encrypted bytes are padded to
		// a multiple of 16 before Base64 encoding.
		return Convert.ToBase64String (_aes.CreateEncryptor ().TransformFinalBlock (bytes, 0, bytes.Length));
	}

	public string DecryptString (string encrypted)
	{
		// Input that is not valid Base64 throws FormatException here, before any decryption is
		// attempted.
		byte[] bytes = Convert.FromBase64String (encrypted);
		return Encoding.UTF8.GetString (_aes.CreateDecryptor ().TransformFinalBlock (bytes, 0, bytes.Length));
	}
}
