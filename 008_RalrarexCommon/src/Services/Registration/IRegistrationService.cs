/*
 * Registers an account from a backend registration DTO and asynchronously returns a bool result.
 */
using System.Threading.Tasks;
using Ralrarex.Backend.Contracts;

namespace Ralrarex.Common.Services.Registration
{
    public interface IRegistrationService
    {
        Task<bool> RegisterAccount(RegistrationDto registrationDto);
    }
}
