/*
 * Turns text into Base64 TripleDES ciphertext and back again. Both methods share one static key
 * and IV, so Decrypt inverts only what Encrypt produced with that same pair.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
namespace Subgurim.Controles
{
    internal class SecurityHelper
    {
        /// <summary>
        /// Decoded once from Base64 when the class initializes, then reused by every call.
        /// </summary>
        private static readonly byte[] IV = Convert.FromBase64String("IVPLACEHOLA=");
        private static readonly byte[] Key = Convert.FromBase64String("KEYPLACEHOLDERKEYPLACEHOLDER1234");
		
        public static string Encrypt(string strData)
        {
            // ASCII encoding yields exactly one byte per character.
            byte[] plainText = System.Text.Encoding.ASCII.GetBytes(strData);
           System.Security.Cryptography.TripleDESCryptoServiceProvider tripleDES = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
			
			// Initialize the TripleDESCryptoServiceProvider object. 
			tripleDES.Key = Key; tripleDES.IV = IV;
			
			// Initialize the encryptor. 
			ICryptoTransform encryptor = tripleDES.CreateEncryptor();
			
			// Initialize a new memory stream.	
			MemoryStream memoryStream = new MemoryStream();
			
			// Encrypt data and store in memory stream. 
			CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, System.Security.Cryptography.CryptoStreamMode.Write);
			cryptoStream.Write(plainText, 0, plainText.Length);
			// FlushFinalBlock pads the data and writes the last block. By default TripleDES works
			// in 8-byte blocks with PKCS7 padding, so 5 input bytes give 8 output bytes and 8
			// input bytes give 16.
			cryptoStream.FlushFinalBlock();
			        
            string encrStr = System.Convert.ToBase64String(memoryStream.ToArray());

			
			return encrStr;
        }

        public static string Decrypt(string encr)
        {
            System.Security.Cryptography.TripleDESCryptoServiceProvider tripleDES = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
            // Throws FormatException if the input is not valid Base64.
            byte[] encrArr = System.Convert.FromBase64String(encr);

            MemoryStream cipherTextStream = new MemoryStream(encrArr);

            System.Security.Cryptography.ICryptoTransform decryptor = tripleDES.CreateDecryptor(Key, IV);
            MemoryStream memoryStream = new MemoryStream();
            System.Security.Cryptography.CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write);
            cryptoStream.Write(cipherTextStream.ToArray(), 0, cipherTextStream.ToArray().Length);
            // Throws CryptographicException when the final padding does not check out, as happens
            // with text that Encrypt did not produce.
            cryptoStream.FlushFinalBlock();
            byte[] toReturn = memoryStream.ToArray();
            
            return System.Text.Encoding.Default.GetString(toReturn);
        }
    }
}
