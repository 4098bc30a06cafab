/*
 * Encrypts and decrypts whole in-memory byte arrays with AES in CBC mode and PKCS7 padding. Both
 * static methods build a fresh Aes instance from the caller's key and IV and push the data through
 * a CryptoStream into a MemoryStream, so calls share no state. Decrypt reverses Encrypt only when
 * given the same key and IV.
 */
using System.Security.Cryptography;

internal class AesCipher
{
    /// <summary>
    /// Decrypts data.
    /// </summary>
    /// <param name="encryptedData">The encrypted data to decrypt.</param>
    /// <param name="key">The decryption key.</param>
    /// <param name="iv">The initialization vector.</param>
    /// <returns>The decrypted data</returns>
    internal static byte[] Decrypt(byte[] encryptedData, byte[] key, byte[] iv)
    {
        using (var aesInstance = System.Security.Cryptography.Aes.Create())
        {
            aesInstance.Key = key;
            aesInstance.Mode = CipherMode.CBC;
            aesInstance.Padding = PaddingMode.PKCS7;
            aesInstance.IV = iv;

            using (var decryptor = aesInstance.CreateDecryptor(aesInstance.Key, aesInstance.IV))
            using (var dataStream = new System.IO.MemoryStream(encryptedData))
            using (var cryptoStream = new CryptoStream(dataStream, decryptor, CryptoStreamMode.Read))
            using (var outStream = new System.IO.MemoryStream())
            {
                // Reading to the end makes the CryptoStream process the final block and strip the
                // PKCS7 padding; a wrong key or damaged input usually throws
                // CryptographicException here.
                cryptoStream.CopyTo(outStream);
                return outStream.ToArray();
            }
        }
    }

    /// <summary>
    /// Encrypts data.
    /// </summary>
    /// <param name="data">The data to encrypt.</param>
    /// <param name="key">The encryption key.</param>
    /// <param name="iv">The initialization vector.</param>
    /// <returns>Returns the encrypted data.</returns>
    internal static byte[] Encrypt(byte[] data, byte[] key, byte[] iv)
    {
        byte[] encryptedData;
        using (var aesInstance = System.Security.Cryptography.Aes.Create())
        {
            // Assigning Key on the next line resets KeySize to the key's length, so a 16-byte key
            // gives AES-128 despite this line.
            aesInstance.KeySize = 256;
            aesInstance.Key = key;
            aesInstance.IV = iv;
            aesInstance.BlockSize = 128;
            aesInstance.Mode = CipherMode.CBC;
            aesInstance.Padding = PaddingMode.PKCS7;

            using (ICryptoTransform encryptor = aesInstance.CreateEncryptor(aesInstance.Key, aesInstance.IV))
            using (var ms = new System.IO.MemoryStream())
            using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
            {
                cs.Write(data, 0, data.Length);
                // Pads and writes the last block; without it the output lacks that block, e.g. a
                // 20-byte input gives 16 bytes instead of 32.
                cs.FlushFinalBlock();
                encryptedData = ms.ToArray();
            }
        }

        return encryptedData;
    }
}
