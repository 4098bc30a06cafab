/*
 * Saves a username and password under a file name and reads them back as a named tuple.
 */
namespace Ralrarex.Common.UserManagement
{
    public interface ICredentialsManager
    {
        void SaveCredentials(string fileName, string username, string password);

        (string username, string password) GetCredentials(string fileName);
    }
}
