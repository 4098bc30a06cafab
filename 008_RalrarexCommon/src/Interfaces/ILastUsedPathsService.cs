/*
 * Stores and looks up path strings by string key.
 */
namespace Ralrarex.Common.Interfaces
{
    public interface ILastUsedPathsService
    {
        string GetPath(string key);
        void SetPath(string key, string path);
    }
}
