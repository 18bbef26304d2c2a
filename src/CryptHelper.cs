/*
 * Encrypts and decrypts the texts of license.bin with AES. The output is Base64, so it can be
 * stored as a string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ProcessGuardAngel
{
	public static class CryptHelper
	{
		private static SymmetricAlgorithm CreateAlgorithm()
		{
			Rfc2898DeriveBytes key = new Rfc2898DeriveBytes("ProcessGuardAngel", Encoding.UTF8.GetBytes("license.bin"), 1000);
			Aes aes = Aes.Create();
			aes.Key = key.GetBytes(32);
			aes.IV = key.GetBytes(16);
			return aes;
		}

		public static string Encrypt(string text)
		{
			byte[] data = Encoding.UTF8.GetBytes(text);
			using (SymmetricAlgorithm aes = CreateAlgorithm())
			{
				return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
			}
		}

		public static string Decrypt(string text)
		{
			byte[] data = Convert.FromBase64String(text);
			using (SymmetricAlgorithm aes = CreateAlgorithm())
			{
				return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
			}
		}
	}
}
