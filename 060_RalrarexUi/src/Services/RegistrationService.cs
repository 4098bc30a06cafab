using System.Threading.Tasks;
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.Services.Registration;

namespace Ralrarex.Ui.Services;

/// <summary>
/// Sends a registration to the backend; it is taken when the backend answers with a correlation id.
/// </summary>
public class RegistrationService : IRegistrationService
{
    private readonly IRegistrationClient _registrationClient;

    public RegistrationService(IRegistrationClient registrationClient)
    {
        _registrationClient = registrationClient;
    }

    public async Task<bool> RegisterAccount(RegistrationDto registrationDto)
    {
        var result = await _registrationClient.Register(registrationDto);
        return !string.IsNullOrEmpty(result?.CorrelationId);
    }
}
