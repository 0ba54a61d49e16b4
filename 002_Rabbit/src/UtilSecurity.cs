/*
 * Encrypts and decrypts byte arrays and strings with a Rijndael configuration the caller supplies,
 * always using that object's current Key and IV. The string methods wrap the byte methods: text
 * becomes UTF-8, is encrypted, and comes back as Base64, and decryption undoes these steps in
 * reverse. Both directions go through one helper that writes the whole input through a
 * CryptoStream into memory.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 暗号化ユーティリティ.
/// 鍵はAPP_CONFIG.SECURITYの設定を渡して使う.
/// </summary>
public static class UtilSecurity
{
	/// <summary>
	/// バイト列を暗号化する.
	/// </summary>
	/// <param name="bytes">平文.</param>
	/// <param name="rijndael">暗号設定.</param>
	public static byte[] EncryptionBytes(byte[] bytes, RijndaelManaged rijndael)
	{
		// The Key and IV are read from the configuration object, so decryption needs one that
		// holds the same values.
		using (ICryptoTransform encryptor = rijndael.CreateEncryptor(rijndael.Key, rijndael.IV))
		{
			return Transform(bytes, encryptor);
		}
	}

	/// <summary>
	/// バイト列を復号する.
	/// </summary>
	/// <param name="bytes">暗号文.</param>
	/// <param name="rijndael">暗号設定.</param>
	public static byte[] DecryptionBytes(byte[] bytes, RijndaelManaged rijndael)
	{
		using (ICryptoTransform decryptor = rijndael.CreateDecryptor(rijndael.Key, rijndael.IV))
		{
			return Transform(bytes, decryptor);
		}
	}

	/// <summary>
	/// 文字列を暗号化してBase64で返す.
	/// </summary>
	/// <param name="text">平文.</param>
	/// <param name="rijndael">暗号設定.</param>
	public static string EncryptionString(string text, RijndaelManaged rijndael)
	{
		return Convert.ToBase64String(EncryptionBytes(Encoding.UTF8.GetBytes(text), rijndael));
	}

	/// <summary>
	/// Base64の暗号文を復号する.
	/// </summary>
	/// <param name="text">暗号文(Base64).</param>
	/// <param name="rijndael">暗号設定.</param>
	public static string DecryptionString(string text, RijndaelManaged rijndael)
	{
		return Encoding.UTF8.GetString(DecryptionBytes(Convert.FromBase64String(text), rijndael));
	}

	private static byte[] Transform(byte[] bytes, ICryptoTransform transform)
	{
		using (MemoryStream ms = new MemoryStream())
		{
			using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
			{
				cs.Write(bytes, 0, bytes.Length);
				// This writes the padded last block. Without it, the output would be missing its
				// final block. With a wrong key or damaged input, decryption throws here.
				cs.FlushFinalBlock();
			}
			return ms.ToArray();
		}
	}
}
