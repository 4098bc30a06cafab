/*
 * Signs a source file and writes the result to a destination file.
 */
namespace Ralrarex.Common.Utils
{
    public interface IFileSigning
    {
        void SignFile(string sourceFile, string destFile);
    }
}
