/*
 * String hashing and two-way encryption, selected by the CryptProvider enum. Encrypt sends MD5 and
 * SHA1 to one-way hashes, and DES, TripleDes and AES to ciphers whose output is Base64. Decrypt
 * handles only the three ciphers and sends any other provider to DES. Each cipher uses key and IV
 * values fixed in this class, so text encrypted here decrypts with the same provider on any call.
 * The public entry points return "" for null or empty input, and a separate filter strips quote,
 * semicolon and comment markers from text meant for SQL conditions.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Web.Security;

namespace PRINENOR.Utils
{
    /// <summary>
    /// Des has the same value as DES, so the DES cases cover both names.
    /// </summary>
    public enum CryptProvider { MD5, SHA1, DES, TripleDes, AES, Des = DES };

    public class SecurityHelper
    {
        /// <summary>
        /// Provider values outside the listed cases fall back to DES.
        /// </summary>
        public static string Encrypt(string str, CryptProvider cryptProvider)
        {
            if (str != null && str != "")
            {
                switch (cryptProvider)
                {
                    case CryptProvider.MD5: return Encrypt_MD5(str);
                    case CryptProvider.SHA1: return Encrypt_SHA1(str);
                    case CryptProvider.DES: return Encrypt_DES(str);
                    case CryptProvider.TripleDes: return Encrypt_TripleDes(str);
                    case CryptProvider.AES: return Encrypt_AES(str);
                    default: return Encrypt_DES(str);
                }
            }

            return "";
        }

        /// <summary>
        /// Asking for MD5 or SHA1 here decrypts with DES instead, which only recovers text that was
        /// DES-encrypted.
        /// </summary>
        public static string Decrypt(string str, CryptProvider cryptProvider)
        {
            if (str != null && str != "")
            {
                switch (cryptProvider)
                {
                    case CryptProvider.DES: return Decrypt_DES(str);
                    case CryptProvider.TripleDes: return Decrypt_TripleDes(str);
                    case CryptProvider.AES: return Decrypt_AES(str);
                    default: return Decrypt_DES(str);
                }
            }

            return "";
        }

        /// <summary>
        /// 文本解密
        /// </summary>
        public static string Decrypt(string str)
        {
            if (str != null && str != "")
            {
                return Decrypt_DES(str);
            }

            return "";
        }


        /// <summary>
        /// 文本加密
        /// </summary>
        public static string Encrypt(string str)
        {
            if (str != null && str != "")
            {
                return Encrypt_DES(str);
            }

            return "";
        }

        /// <summary>
        /// 过滤SQL注入字符（单引号、分号、注释符），用于拼入SQL条件的查询值；null返回空字符串
        /// </summary>
        /// <param name="str">待过滤的字符串</param>
        public static string FiltrateSqlInjectionCharacters(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }

            // Markers are removed, not escaped, in this order; e.g. "O'Brien; --x" becomes "OBrien
            // x".
            return str.Replace("'", "").Replace(";", "").Replace("--", "").Replace("/*", "").Replace("*/", "");
        }

        //MD5加密
        private static string Encrypt_MD5(string str)
        {
            if (str != null && str != "")
            {
                // Returns the hex digest from FormsAuthentication, the same helper User uses for
                // stored passwords.
                return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "md5");
            }

            return "";
        }

        //Sha1加密
        private static string Encrypt_SHA1(string str)
        {
            if (str != null && str != "")
            {
                SHA1 sha1 = new SHA1CryptoServiceProvider();
                // Hashes the UTF-8 bytes and Base64-encodes the 20-byte digest into 28 characters,
                // unlike the MD5 path, which yields hex.
                byte[] inArr = System.Text.Encoding.UTF8.GetBytes(str);
                byte[] outArr = sha1.ComputeHash(inArr, 0, inArr.Length);

                return Convert.ToBase64String(outArr);
            }

            return "";
        }

        //DES加密
        private static string Encrypt_DES(string str)
        {
            if (str != null && str != "")
            {
                // Decrypt_DES must use the same key and IV; changing either here makes previously
                // stored ciphertext unreadable.
                byte[] key = { 1, 2, 3, 4, 5, 6, 7, 8 };
                byte[] iv = { 1, 2, 3, 4, 5, 6, 7, 8 };
                byte[] inArray = UTF8Encoding.UTF8.GetBytes(str);

                MemoryStream mStream = new MemoryStream();
                DESCryptoServiceProvider csp = new DESCryptoServiceProvider();
                CryptoStream cStream = new CryptoStream(mStream, csp.CreateEncryptor(key, iv), CryptoStreamMode.Write);
                cStream.Write(inArray, 0, inArray.Length);
                cStream.FlushFinalBlock();
                // GetBuffer can be longer than the data written, so only mStream.Length bytes are
                // encoded; e.g. a 5-byte input pads to one 8-byte block, which gives 12 Base64
                // characters.
                byte[] binOut = mStream.GetBuffer();

                return Convert.ToBase64String(binOut, 0, (int)mStream.Length);
            }

            return "";
        }


        //DES解密
        private static string Decrypt_DES(string str)
        {
            if (str != null && str != "")
            {
                byte[] key = { 1, 2, 3, 4, 5, 6, 7, 8 };
                byte[] iv = { 1, 2, 3, 4, 5, 6, 7, 8 };
                // Invalid Base64 throws a FormatException here, and bad padding throws while
                // reading; nothing is caught in this method.
                byte[] inArray = Convert.FromBase64String(str);

                MemoryStream mStream = new MemoryStream(inArray, 0, inArray.Length);
                DESCryptoServiceProvider csp = new DESCryptoServiceProvider();
                CryptoStream cStream = new CryptoStream(mStream, csp.CreateDecryptor(key, iv), CryptoStreamMode.Read);
                StreamReader reader = new StreamReader(cStream, System.Text.Encoding.UTF8);

                return reader.ReadToEnd();
            }

            return "";

        }

        //TripleDes密钥（24字节）及初始向量
        private static readonly byte[] TripleDes_Key = Encoding.ASCII.GetBytes("PRINENOR.FX.TripleDesKey");
        /// <summary>
        /// The IV length must equal TripleDES's 8-byte block size.
        /// </summary>
        private static readonly byte[] TripleDes_IV = { 8, 7, 6, 5, 4, 3, 2, 1 };

        //TripleDes加密
        private static string Encrypt_TripleDes(string str)
        {
            // There is no null or empty check here; only the public Encrypt and Decrypt filter
            // input before dispatching.
            using (TripleDESCryptoServiceProvider csp = new TripleDESCryptoServiceProvider())
            {
                byte[] inArray = Encoding.UTF8.GetBytes(str);
                // The provider's defaults are CBC with PKCS7 padding, so the ciphertext is a
                // multiple of 8 bytes before Base64; e.g. 8 input bytes give 16 bytes.
                return Convert.ToBase64String(csp.CreateEncryptor(TripleDes_Key, TripleDes_IV).TransformFinalBlock(inArray, 0, inArray.Length));
            }
        }

        //TripleDes解密
        private static string Decrypt_TripleDes(string str)
        {
            using (TripleDESCryptoServiceProvider csp = new TripleDESCryptoServiceProvider())
            {
                byte[] inArray = Convert.FromBase64String(str);
                return Encoding.UTF8.GetString(csp.CreateDecryptor(TripleDes_Key, TripleDes_IV).TransformFinalBlock(inArray, 0, inArray.Length));
            }
        }

        //AES加密
        private static string Encrypt_AES(string str)
        {
            byte[] inArray = UTF8Encoding.UTF8.GetBytes(str);
            // Aes.Create defaults to CBC with PKCS7 padding. The 16-byte key selects AES-128, and
            // the IV matches the 16-byte block.
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(AES_KEY, AES_IV))
            {
                return Convert.ToBase64String(encryptor.TransformFinalBlock(inArray, 0, inArray.Length));
            }
        }

        //AES解密
        private static string Decrypt_AES(string str)
        {
            byte[] inArray = Convert.FromBase64String(str);
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(AES_KEY, AES_IV))
            {
                return UTF8Encoding.UTF8.GetString(decryptor.TransformFinalBlock(inArray, 0, inArray.Length));
            }
        }

        /// <summary>
        /// Static initializers run before any static method of the class is used, so these arrays
        /// are set when Encrypt_AES runs even though they appear after it.
        /// </summary>
        private static readonly byte[] AES_KEY = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 };
        private static readonly byte[] AES_IV = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 };
    }
}
