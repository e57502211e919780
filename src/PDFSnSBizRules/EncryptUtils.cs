/*
 * Encrypts strings to bytes and back with TripleDES, using one fixed key and IV held in the class.
 * Text is UTF-8 on both sides, so only Decrypt, with the same key and IV, turns Encrypt's output
 * back into the same string.
 */
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace PDFSnSBizRules
{
	public class EncryptUtils
	{
		private static readonly byte[] savedKey = Encoding.ASCII.GetBytes("????????ih(??m\u0005?b~?????,");
		private static readonly byte[] savedIV = Encoding.ASCII.GetBytes("????Q\u0013?i");

		/// <summary>
		/// Returns null, not an empty array, for null or empty text. FlushFinalBlock writes the
		/// final padded block, so it must run before ms.ToArray().
		/// </summary>
		public static byte[] Encrypt(string plainText)
		{
			if (string.IsNullOrEmpty(plainText))
				return null;

			byte[] plainTextInBytes = Encoding.UTF8.GetBytes(plainText);
			using (MemoryStream ms = new MemoryStream())
			{
				using (TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider())
				{
					using (ICryptoTransform encryptCipher = DES.CreateEncryptor(savedKey, savedIV))
					{
						using (CryptoStream cs = new CryptoStream(ms, encryptCipher, CryptoStreamMode.Write))
						{
							cs.Write(plainTextInBytes, 0, plainTextInBytes.Length);
							cs.FlushFinalBlock();
							return ms.ToArray();
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns null for null or empty input. Wrong or damaged bytes make FlushFinalBlock throw
		/// a CryptographicException, which is not caught here.
		/// </summary>
		public static string Decrypt(byte[] cipherText)
		{

			if(cipherText == null || cipherText.Length == 0)
				return null;

			using (MemoryStream ms = new MemoryStream())
			{
				using (TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider())
				{
					using (ICryptoTransform decryptCipher = DES.CreateDecryptor((byte[])savedKey.Clone(),
									   (byte[])savedIV.Clone()))
					{
						using (CryptoStream cs = new CryptoStream(ms, decryptCipher, CryptoStreamMode.Write))
						{
							cs.Write(cipherText, 0, cipherText.Length);
							cs.FlushFinalBlock();
							return Encoding.UTF8.GetString(ms.ToArray());
						}
					}
				}
			}
		}
	}
}
