/*
 * Contract for registering a user from a RegistrationDto and for validating a registration with a
 * ValidationDto.
 */
using System.Threading.Tasks;

namespace Ralrarex.Backend.Contracts
{
    public interface IRegistrationClient
    {
        Task<RegistrationResult> Register(RegistrationDto registration);
        Task<bool> ValidateRegistration(ValidationDto validation);
    }
}
