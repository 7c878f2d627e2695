/*
 * Encrypts strings with AES in CBC mode into Base64 and back, using a key derived from a password
 * hash, and computes MD5 hex digests. Encrypt and Decrypt must get the same password hash and
 * share the salt and IV fields. Their padding is paired: the zero bytes Encrypt adds are trimmed
 * after Decrypt.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class Encryption
{
    private static readonly string saltKey = "SALT_KEY_PLACEHOLDER";
  	private static readonly string viKey = "IV_PLACEHOLDER16";

  	#region public methods

  	// Encrypt
  	public static string Encrypt(string plainText, string passwordHash)
  	{
    	byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
    	// PBKDF2 over the password hash and the fixed salt. 32 bytes make a 256-bit key, and the
    	// same inputs always give the same key, so Decrypt can rebuild it.
    	byte[] key = new Rfc2898DeriveBytes(passwordHash, Encoding.ASCII.GetBytes(Encryption.saltKey)).GetBytes(32);
    
    	byte[] encryptedBytes;
    	using (RijndaelManaged rijndaelManaged = new RijndaelManaged())
    	{
      		rijndaelManaged.Mode = CipherMode.CBC;
      		// Zeros padding fills the last 16-byte block with zero bytes. For example, 20 bytes of
      		// UTF-8 become 32 bytes of ciphertext, which is 44 Base64 characters.
      		rijndaelManaged.Padding = PaddingMode.Zeros;
      		ICryptoTransform encryptor = rijndaelManaged.CreateEncryptor(key, Encoding.ASCII.GetBytes(Encryption.viKey));
      		using (MemoryStream memoryStream = new MemoryStream())
      		{
        		using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
        		{
          			cryptoStream.Write(plainBytes, 0, plainBytes.Length);
          			cryptoStream.FlushFinalBlock();
          			// The copy is taken after FlushFinalBlock, because before that the final
          			// padded block would be missing from it.
          			encryptedBytes = memoryStream.ToArray();
          			cryptoStream.Close();
        		}
        		memoryStream.Close();
      		}
    	}
    	return Convert.ToBase64String(encryptedBytes);
  	}

	// Decrypt
	public static string Decrypt(string encryptedText, string passwordHash)
	{
		byte[] encryptedBytes = Convert.FromBase64String(encryptedText);
		byte[] key = new Rfc2898DeriveBytes(passwordHash, Encoding.ASCII.GetBytes(Encryption.saltKey)).GetBytes(32);
		RijndaelManaged rijndaelManaged = new RijndaelManaged();
		rijndaelManaged.Mode = CipherMode.CBC;
		// Padding is not removed here. Encrypt's zero bytes come back as NUL characters and
		// TrimEnd strips them, so any NULs that ended the original text are dropped as well.
		rijndaelManaged.Padding = PaddingMode.None;
		ICryptoTransform transform = rijndaelManaged.CreateDecryptor(key, Encoding.ASCII.GetBytes(Encryption.viKey));
		MemoryStream memoryStream = new MemoryStream(encryptedBytes);
		CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Read);
		byte[] plainBytes = new byte[encryptedBytes.Length];
		int length = cryptoStream.Read(plainBytes, 0, plainBytes.Length);
		memoryStream.Close();
		cryptoStream.Close();
		return Encoding.UTF8.GetString(plainBytes, 0, length).TrimEnd("\0".ToCharArray());
	}

	public static string PHPMd5Sum(string strToEncrypt)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] bytes = encoding.GetBytes(strToEncrypt);
		MD5CryptoServiceProvider mD5CryptoServiceProvider = new MD5CryptoServiceProvider();
		byte[] hash = mD5CryptoServiceProvider.ComputeHash(bytes);
		string hex = string.Empty;
		for (int i = 0; i < hash.Length; i++)
		{
			// Each byte becomes two lowercase hex digits; for example, 10 gives "a", which is
			// padded to "0a". So the 16 hash bytes give 32 characters, the same form as PHP's
			// md5().
			hex += Convert.ToString(hash[i], 16).PadLeft(2, '0');
		}
		return hex.PadLeft(32, '0');
	}

	#endregion
}
