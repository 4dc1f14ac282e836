/*
 * Encrypts strings with DES, in the provider's default CBC mode with PKCS7 padding. Text becomes
 * bytes in EncodingMode (UTF-16 by default) and is encrypted with the key and IV taken as ASCII
 * bytes, then returned as Base64. DecryptString reverses each step, so both sides must use the
 * same EncryptKey and EncodingMode.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

#pragma warning disable 1591 // XML Document

namespace Obnomex
{
	public class Encrypt
	{
		DES des;
		String iv = "12345678";
		String key = "12345678";
		Encoding encoding = new UnicodeEncoding();
		public Encrypt() { des = new System.Security.Cryptography.DESCryptoServiceProvider(); }

		///
		/// 加密密钥
		///
		public String EncryptKey
		{
			get { return this.key; }
			set { this.key = value; }
		}

		///
		/// 编码方式
		///
		public Encoding EncodingMode
		{
			get { return this.encoding; }
			set { this.encoding = value; }
		}

		///
		/// 加密字符
		///
		public String EncryptString(string str)
		{
			byte[] bArrIV = ASCIIEncoding.ASCII.GetBytes(iv);
			// DES needs exactly 8 key bytes, so EncryptKey must be 8 ASCII characters; other sizes
			// make CreateEncryptor throw.
			byte[] bArrKey = ASCIIEncoding.ASCII.GetBytes(EncryptKey);
			byte[] bArrData = EncodingMode.GetBytes(str);
			byte[] bArrReturn;
			ICryptoTransform dataCryptor = des.CreateEncryptor(bArrKey, bArrIV);
			MemoryStream memStream = new MemoryStream();
			CryptoStream cStream = new CryptoStream(memStream, dataCryptor, CryptoStreamMode.Write);
			cStream.Write(bArrData, 0, bArrData.Length);
			// Writes the padded final block; the data in memStream is incomplete until this runs.
			cStream.FlushFinalBlock();
			bArrReturn = memStream.ToArray();

			cStream.Close();
			memStream.Close();
			return Convert.ToBase64String(bArrReturn);
		}

		///
		/// 解密字符
		///
		public String DecryptString(String str)
		{
			byte[] bArrIV = ASCIIEncoding.ASCII.GetBytes(iv);
			byte[] bArrKey = ASCIIEncoding.ASCII.GetBytes(EncryptKey);
			// Text that is not valid Base64 throws FormatException before decryption starts.
			byte[] bArrData = Convert.FromBase64String(str);
			// Removing padding never makes the plaintext longer than the ciphertext, so this
			// buffer is large enough; length records how many bytes were produced.
			byte[] bArrReturn = new Byte[bArrData.Length];
			int length = 0;
			ICryptoTransform dataCryptor = des.CreateDecryptor(bArrKey, bArrIV);
			MemoryStream memStream = new MemoryStream(bArrData);
			CryptoStream cStream = new CryptoStream(memStream, dataCryptor, CryptoStreamMode.Read);
			try
			{
				length = cStream.Read(bArrReturn, 0, bArrReturn.Length);
			}
			catch (System.Exception e)
			{
				// A wrong key or corrupted data surfaces as ApplicationException carrying only the
				// original message.
				throw new System.ApplicationException(e.Message);
			}
			finally
			{
				try { memStream.Close(); cStream.Close(); }
				catch { }
			}
			return EncodingMode.GetString(bArrReturn, 0, length);
		}
	}
}
