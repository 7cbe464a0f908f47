/*
 * Holds setting names as public static strings, creates uppercase identifiers from UniqueId, and
 * encrypts and decrypts strings with AES. Encrypt and Decrypt derive the same 16-byte key from the
 * password and token, so a message round-trips only when both calls get the same password and
 * token. Any failure in either method returns an empty string instead of throwing.
 */
namespace App
{
using System.Xml;

using System.Windows.Threading;
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using System.Windows.Media.Animation;
    public sealed class CryptoHelper
    {
        /// <summary>
        /// These are static fields, not constants, so any code can reassign them at run time.
        /// </summary>
        public static string ConstantOne = "MYACCESSNUMBER";
        public static string ConstantTwo = "IGNORED";
        public static string ConstantThree = "MYRPC_SRV_URL";
        public static string ConstantFour = "MYLOGINURL";
        public static string ConstantFive = "MYSERVICEDXCXURL";
        public static string ConstantSix = "MYREFRESHDBINSTANCESECONDS";
        public static string ConstantSeven = "MYIDCARD_CHECK_URL";
        public static string ConstantEight = "MYREMEMBERME_USERNAME";
        public static string ConstantNine = "MYREMEMBERME_CERT_CHECK";
        public static string ConstantTen = "MYUSE_CERT_ON_EXIT_APP";

       
        /// <summary>
        /// Creates a unique id.
        /// </summary>
        public static string NewUniqueId() 
        {
            UniqueId uuid = new UniqueId();
            // UniqueId.ToString yields the form urn:uuid:<guid>, so the third part after splitting
            // on ':' is the bare GUID; for example urn:uuid:0f3c-... becomes 0F3C-...
            return uuid.ToString().Split(new Char[] { ':' })[2].ToUpper();
        }

        /// <summary>
        /// Encrypts a Stringmessage.
        /// </summary>
        public static string Encrypt(string cleanMsg, string password, string token)
        {
            try
            {
                using (Aes aesEncryption = new AesManaged())
                {
                    // The token's UTF-8 bytes serve as the PBKDF2 salt; Rfc2898DeriveBytes rejects
                    // a salt shorter than 8 bytes, and the catch turns that into an empty result.
                    Rfc2898DeriveBytes generateKey = new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes(token));
                    // Taking 16 bytes gives an AES-128 key.
                    aesEncryption.Key = generateKey.GetBytes(16);
                    aesEncryption.IV = aesEncryption.Key;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        CryptoStream cryptoStream = new CryptoStream(ms, aesEncryption.CreateEncryptor(), CryptoStreamMode.Write);
                        using (cryptoStream)
                        {
                            byte[] plainTextBytes = Encoding.UTF8.GetBytes(cleanMsg);
                            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                            // FlushFinalBlock writes the padded last block before ms is read;
                            // without it the output would lack its final block.
                            cryptoStream.FlushFinalBlock();
                        }
                        // The ciphertext is returned as Base64 so it can be kept as text and
                        // passed back to Decrypt unchanged.
                        return Convert.ToBase64String(ms.ToArray());                       
                    }
                }
            }
            catch { return ""; }
        }

        /// <summary>
        /// Decrypts a String message.
        /// </summary>
        public static string Decrypt(string cryptedMsg, string password, string token)
        {
            try
            {
                using (Aes aesEncryption = new AesManaged())
                {
                    Rfc2898DeriveBytes generateKey = new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes(token));
                    aesEncryption.Key = generateKey.GetBytes(16);
                    aesEncryption.IV = aesEncryption.Key;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        CryptoStream cryptoStream = new CryptoStream(ms, aesEncryption.CreateDecryptor(), CryptoStreamMode.Write);
                        using (cryptoStream)
                        {
                            // Invalid Base64, or a wrong password or token that usually fails
                            // padding removal, raises an exception that ends in an empty string.
                            byte[] cryptedBytes = Convert.FromBase64String(cryptedMsg);
                            cryptoStream.Write(cryptedBytes, 0, cryptedBytes.Length);
                            cryptoStream.Flush();

                        }
                        // ms is read only after the using block, because disposing the
                        // CryptoStream writes the final block, which Flush alone does not do.
                        byte[] cleanBytes = ms.ToArray();
                        // An empty result therefore means either an empty original message or a
                        // failure.
                        return Encoding.UTF8.GetString(cleanBytes, 0, cleanBytes.Length);
                    }
                }
            }
            catch { return ""; }
        }
    }
}
