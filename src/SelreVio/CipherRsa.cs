/*
 * Holds one RSA public key for encryption and one RSA private key for decryption in static fields,
 * so the matching Initialize method must run before Encrypt or Decrypt, which otherwise throw.
 * InitializePublic reads the key from a PEM certificate and InitializePrivate reads it from a
 * password-protected certificate blob. The Base64 methods only convert text around Encrypt and
 * Decrypt.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace SelreVio
{
	public static class CipherRsa
	{	
		/// <summary>
		/// Set only by InitializePublic and stays null until then, which Encrypt checks.
		/// </summary>
		static RSACryptoServiceProvider mEncryptRsaCSP = null;
		/// <summary>
		/// Set only by InitializePrivate and read by Decrypt.
		/// </summary>
		static RSACryptoServiceProvider mDecryptRsaCSP = null;

		// 公開鍵の初期化
		public static void InitializePublic(byte[] bytes)
		{
			string str = System.Text.Encoding.ASCII.GetString(bytes);

			string startText = string.Format("-----BEGIN CERTIFICATE-----");
			string endText = string.Format("-----END CERTIFICATE-----");
			
			// startIndex points just past the begin marker, so the substring holds only the Base64
			// body between the two markers.
			int startIndex = str.IndexOf(startText) + startText.Length;
			int endIndex = str.IndexOf(endText, startIndex);

			string str2 = str.Substring(startIndex, endIndex - startIndex);
			str2 = str2.Replace("\n", "");
			
			byte[] bytes2 = System.Convert.FromBase64String(str2);
			X509Certificate2 cert = new X509Certificate2(bytes2);

			// The explicit cast needs an RSA key exposed as RSACryptoServiceProvider; any other
			// key type throws InvalidCastException.
			mEncryptRsaCSP = (RSACryptoServiceProvider)cert.PublicKey.Key;
		}

		// 秘密鍵の初期化
		public static void InitializePrivate(byte[] bytes, string password)
		{
			// MachineKeySet stores the imported key in the machine key store rather than the user
			// profile.
			X509Certificate2 collection = new X509Certificate2(bytes, password, X509KeyStorageFlags.MachineKeySet
				);
			
			mDecryptRsaCSP = (RSACryptoServiceProvider)collection.PrivateKey;
			
			// PrivateKey is null when the certificate carries no private key, and this check turns
			// that into an exception.
			if (mDecryptRsaCSP == null) {
				throw new Exception("SelreVio.CipherRsa.InitializePrivateKey : mDecryptRsaCSP is null");
			}
		}
		
		//暗号化
		public static byte[] Encrypt(byte[] plainTextBytes)
		{
			if (mEncryptRsaCSP == null) {
				throw new Exception("SelreVio.CipherRsa.Encrypt : mEncryptRsaCSP is null");
			}
			
			// Passing false selects PKCS#1 v1.5 padding, so the input can be at most the key size
			// in bytes minus 11, for example 245 bytes for a 2048-bit key.
			byte[] encryptedBytes = mEncryptRsaCSP.Encrypt(plainTextBytes, false);
			return encryptedBytes;
		}
		
		//暗号化　Base64文字列でのやり取り
		public static string EncryptToBase64(byte[] plainTextBytes)
		{
			byte[] encryptedBytes = Encrypt(plainTextBytes);
			if (encryptedBytes == null) {
				return null;
			}
			
			string encryptedText = System.Convert.ToBase64String(encryptedBytes);
			return encryptedText;
		}
		
		//復号化
		public static byte[] Decrypt(byte[] encryptedBytes)
		{
			if (mDecryptRsaCSP == null) {
				throw new Exception("SelreVio.CipherRsa.Decrypt : mDecryptRsaCSP is null");
			}
			
			// Decryption must use the same padding as Encrypt, so false is passed here too.
			byte[] decryptedBytes = mDecryptRsaCSP.Decrypt(encryptedBytes, false);
			if (decryptedBytes == null) {
				throw new Exception("SelreVio.CipherRsa.Decrypt : decryptedBytes is null");
			}
			
			return decryptedBytes;
		}
		
		//復号化　base64string.. 文字列は参照渡し
		public static byte[] DecryptFromBase64(ref string encryptedText)
		{
			// The ref string is only read and is never reassigned.
			byte[] encryptedBytes = System.Convert.FromBase64String(encryptedText);
			byte[] decryptedBytes = Decrypt(encryptedBytes);
			
			return decryptedBytes;
		}
	}
}
