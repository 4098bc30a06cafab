/*
 * Contract for looking up account state by e-mail address, returning an AccountCheck
 * asynchronously.
 */
using System.Threading.Tasks;

namespace Ralrarex.Backend.Contracts
{
    public interface IAccountCheckClient
    {
        Task<AccountCheck> CheckAccount(string email);
    }
}
