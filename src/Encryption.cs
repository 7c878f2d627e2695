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
    	byte[] bytes1 = Encoding.UTF8.GetBytes(plainText);
    	byte[] bytes2 = new Rfc2898DeriveBytes(passwordHash, Encoding.ASCII.GetBytes(Encryption.saltKey)).GetBytes(32);
    
    	byte[] inArray;
    	using (RijndaelManaged rijndaelManaged = new RijndaelManaged())
    	{
      		rijndaelManaged.Mode = CipherMode.CBC;
      		rijndaelManaged.Padding = PaddingMode.Zeros;
      		ICryptoTransform encryptor = rijndaelManaged.CreateEncryptor(bytes2, Encoding.ASCII.GetBytes(Encryption.viKey));
      		using (MemoryStream memoryStream = new MemoryStream())
      		{
        		using (CryptoStream cryptoStream = new CryptoStream((Stream) memoryStream, encryptor, CryptoStreamMode.Write))
        		{
          			cryptoStream.Write(bytes1, 0, bytes1.Length);
          			cryptoStream.FlushFinalBlock();
          			inArray = memoryStream.ToArray();
          			cryptoStream.Close();
        		}
        		memoryStream.Close();
      		}
    	}
    	return Convert.ToBase64String(inArray);
  	}

	// Decrypt
	public static string Decrypt(string encryptedText, string passwordHash)
	{
		byte[] array = Convert.FromBase64String(encryptedText);
		byte[] bytes = new Rfc2898DeriveBytes(passwordHash, Encoding.ASCII.GetBytes(Encryption.saltKey)).GetBytes(32);
		RijndaelManaged rijndaelManaged = new RijndaelManaged();
		rijndaelManaged.Mode = CipherMode.CBC;
		rijndaelManaged.Padding = PaddingMode.None;
		ICryptoTransform transform = rijndaelManaged.CreateDecryptor(bytes, Encoding.ASCII.GetBytes(Encryption.viKey));
		MemoryStream memoryStream = new MemoryStream(array);
		CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Read);
		byte[] array2 = new byte[array.Length];
		int num = cryptoStream.Read(array2, 0, array2.Length);
		memoryStream.Close();
		cryptoStream.Close();
		return Encoding.UTF8.GetString(array2, 0, num).TrimEnd("\0".ToCharArray());
	}

	public static string PHPMd5Sum(string strToEncrypt)
	{
		UTF8Encoding UTF8Encoding = new UTF8Encoding();
		byte[] bytes = UTF8Encoding.GetBytes(strToEncrypt);
		MD5CryptoServiceProvider mD5CryptoServiceProvider = new MD5CryptoServiceProvider();
		byte[] array = mD5CryptoServiceProvider.ComputeHash(bytes);
		string text = string.Empty;
		for (int i = 0; i < array.Length; i++)
		{
			text += Convert.ToString(array[i], 16).PadLeft(2, '0');
		}
		return text.PadLeft(32, '0');
	}

	#endregion
}
