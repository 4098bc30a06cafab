/*
 * Computes the SHA-256 of a file's contents and returns it as a hex string without dashes, reading
 * through a read-only stream. I/O and access errors are written to the console and then rethrown
 * to the caller.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Lorsavo.Common.Logging.Communication;

internal static class FileHasher
{
    public static string ComputeSha256(FileInfo fromFile)
    {
        using (var sha256Hash = SHA256.Create())
        {
            try
            {
                // FileMode.Open throws if the file is missing; FileNotFoundException derives from
                // IOException, so the first handler logs it.
                using (FileStream stream = fromFile.Open(FileMode.Open, FileAccess.Read))
                {
                    // Start at the beginning of the file.
                    stream.Position = 0;

                    // Compute the hash.
                    byte[] hashBytes = sha256Hash.ComputeHash(stream);

                    // Return the hash.
                    return (LoggingHelpers.ToHexString(hashBytes).Replace("-", ""));
                }
            }
            catch (IOException e)
            {
                System.Console.WriteLine("I/O Exception: " + e.Message);
                throw;
            }
            catch (UnauthorizedAccessException e)
            {
                System.Console.WriteLine("Access Exception: " + e.Message);
                throw;
            }
        }
    }
}
