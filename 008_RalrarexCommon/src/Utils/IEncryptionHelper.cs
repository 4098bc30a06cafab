/*
 * Encryption helper whose methods all take a byte key: it encrypts and decrypts text as Base64 or
 * hex strings, and saves or loads typed content as encrypted files.
 */
namespace Ralrarex.Common.Utils
{
    public interface IEncryptionHelper
    {
        string EncryptToBase64String(string plainText, byte[] key);
        string EncryptToHexString(string plainText, byte[] key);
        string DecryptFromBase64String(string toDecrypt, byte[] key);
        string DecryptFromHexString(string toDecrypt, byte[] key);
        void SaveToFileEncrypted<T>(string filePath, byte[] key, T content);
        T LoadFromEncryptedFile<T>(string filePath, byte[] key);
    }
}
