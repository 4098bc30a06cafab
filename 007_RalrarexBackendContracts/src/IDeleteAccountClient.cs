/*
 * Contract for deleting an account by name, reporting the outcome as a boolean.
 */
using System.Threading.Tasks;

namespace Ralrarex.Backend.Contracts
{
    public interface IDeleteAccountClient
    {
        Task<bool> DeleteAccount(string accountName);
    }
}
