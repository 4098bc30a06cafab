/*
 * Contract for creating a ticket from a file's content, returning a string result.
 */
using System.IO;
using System.Threading.Tasks;

namespace Ralrarex.Backend.Contracts
{
    public interface ITicketClient
    {
        Task<string> CreateTicket(FileInfo ticketContent);
    }
}
