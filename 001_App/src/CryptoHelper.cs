/*
 * Turns strings into an MD5 digest or into reversible Triple DES ciphertext. Both cipher methods
 * derive the same 16-byte key by MD5-hashing a fixed string and use ECB mode with PKCS7 padding.
 * Base64 output of EncryptTripleDes decodes with DecryptTripleDes as long as key source, mode and
 * padding stay identical in both methods.
 */
using System.Security.Cryptography;
using System.Text;
using log4net;
using System;

internal static class CryptoHelper {
    /// <summary>
    /// One logger shared by all three methods for entry and exit traces.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger("UtilityEncDec");
    /// <summary>
    /// Input is read as ASCII, so every non-ASCII character is hashed as '?'; a null input throws
    /// from GetBytes.
    /// </summary>
    internal static string ComputeMd5Hash(string input) {
        log.Info("Entering ComputeMD5Hash");
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] bytes = Encoding.ASCII.GetBytes(input);
        bytes = md5.ComputeHash(bytes);
        log.Info("Leaving ComputeMD5Hash");
        return Encoding.ASCII.GetString(bytes).Replace("-", string.Empty);
    }
    public static string EncryptTripleDes(string input) {
        log.Info("Entering Encrypt");
        UTF8Encoding encoding = new UTF8Encoding();
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        // TripleDES accepts the 16-byte MD5 digest as a two-part key; changing the hashed string
        // or its encoding makes earlier ciphertext undecryptable.
        byte[] key = md5.ComputeHash(encoding.GetBytes("SercretKey"));
        TripleDESCryptoServiceProvider tripleDes;
        tripleDes = new TripleDESCryptoServiceProvider();
        tripleDes.Key = key;
        tripleDes.Mode = CipherMode.ECB;
        tripleDes.Padding = PaddingMode.PKCS7;
        byte[] plainBytes = encoding.GetBytes(input);
        byte[] cipherBytes;
        try {
            ICryptoTransform encryptor = tripleDes.CreateEncryptor();
            // PKCS7 pads to the 8-byte block size, so 5 UTF-8 bytes become 8 ciphertext bytes (12
            // Base64 characters), and exactly 8 bytes become 16.
            cipherBytes = encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
        } finally {
            // Runs even when the transform throws, so both providers are cleared on every path.
            tripleDes.Clear(); md5.Clear();
        }
        log.Info("Leaving Encrypt");
        return Convert.ToBase64String(cipherBytes);
    }
    public static string DecryptTripleDes(string input) {
        log.Info("Entering Decrypt");
        UTF8Encoding encoding = new UTF8Encoding();
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] key = md5.ComputeHash(encoding.GetBytes("SercretKey"));
        TripleDESCryptoServiceProvider tripleDes;
        tripleDes = new TripleDESCryptoServiceProvider();
        tripleDes.Key = key;
        tripleDes.Mode = CipherMode.ECB;
        tripleDes.Padding = PaddingMode.PKCS7;
        byte[] cipherBytes = Convert.FromBase64String(input);
        byte[] plainBytes;
        try {
            ICryptoTransform decryptor = tripleDes.CreateDecryptor();
            // A wrong key or corrupt data can throw CryptographicException when the padding does
            // not validate; invalid Base64 throws earlier, before the try.
            plainBytes = decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);
        } finally {
            tripleDes.Clear(); md5.Clear();
        }
        log.Info("Leaving Decrypt");
        return encoding.GetString(plainBytes);
    }
}
