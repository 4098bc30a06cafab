/*
 * Contract for fetching all extensions, each with its product key and expiry date.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralrarex.Backend.Contracts
{
    public interface IExtensionClient
    {
        Task<IEnumerable<ExtensionInfo>> GetExtensions();
    }
}
