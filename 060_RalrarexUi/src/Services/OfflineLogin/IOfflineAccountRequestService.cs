using System.Threading.Tasks;
using Ralrarex.Backend.Contracts;

namespace Ralrarex.Ui.Services.OfflineLogin;

public interface IOfflineAccountRequestService
{
    /// <summary>
    /// The request for an offline account, as a ZIP file to send to the support.
    /// </summary>
    Task<MemoryStream> CreateRequestFile(RegistrationDto registration);
}
