/*
 * Pairs a command's success flag with any bytes it returned.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class CommandResult
    {
        public bool Success { get; set; }
        public byte[] Data { get; set; }
    }
}
