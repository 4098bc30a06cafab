/*
 * Contract for fetching the ContentInfo items for an id within a given context.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralrarex.Backend.Contracts
{
    public interface IContentClient
    {
        Task<IEnumerable<ContentInfo>> GetContent(string id, string context);
    }
}
