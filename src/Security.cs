/*
 * Encrypts and decrypts strings with DES in the provider's default CBC mode with PKCS7 padding,
 * producing and accepting Base64 text. Both methods build the key from the first eight characters
 * of the caller's key string and use the shared keystr bytes as the IV. A string round-trips only
 * when both sides use the same eight-character key prefix.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class Security
{

    /// <summary>
    /// Used as the DES initialization vector by both methods; DES needs exactly eight IV bytes.
    /// </summary>
    private static string keystr = "abcdefdc";

    //加密字符串
    public static string EncryptDES(string encryptString, string encryptKey)
    {

        try
        {
            // Keys shorter than eight characters make Substring throw, and non-ASCII characters
            // give more than eight UTF-8 bytes, which DES rejects; the catch below turns both
            // cases into null.
            byte[] Key = System.Text.Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));

            byte[] Vector = System.Text.Encoding.UTF8.GetBytes(keystr);

            byte[] Content = System.Text.Encoding.UTF8.GetBytes(encryptString);

            DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();

            MemoryStream mStream = new MemoryStream();

            CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(Key, Vector), CryptoStreamMode.Write);

            cStream.Write(Content, 0, Content.Length);

            cStream.FlushFinalBlock();

            return Convert.ToBase64String(mStream.ToArray());
        }
        catch
        {
            // Every failure, including a null input string, comes back as null rather than an
            // exception, so callers must check for null.
            return null;
        }
    }



    //解密字符串
    public static string DecryptDES(string decryptString, string decryptKey)
    {

        byte[] Vector = System.Text.Encoding.Default.GetBytes(keystr);
        try
        {
            byte[] Key = System.Text.Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));

            // Input that is not valid Base64, or that was made with another key, throws here or at
            // FlushFinalBlock, and the method returns null.
            byte[] encryptedData = Convert.FromBase64String(decryptString);

            DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();

            CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateDecryptor(Key, Vector), CryptoStreamMode.Write);

            cStream.Write(encryptedData, 0, encryptedData.Length);

            cStream.FlushFinalBlock();

            return System.Text.Encoding.UTF8.GetString(mStream.ToArray());
        }
        catch
        {
            return null;
        }
    }

}
