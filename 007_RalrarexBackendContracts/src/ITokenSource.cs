/*
 * Contract for obtaining a token string asynchronously.
 */
using System.Threading.Tasks;

namespace Ralrarex.Backend.Contracts
{
    public interface ITokenSource
    {
        Task<string> GetTokenAsync();
    }
}
