/*
 * Pairs an SMI service call's success flag with its returned bytes.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class SmiServiceResult
    {
        public bool Success { get; set; }
        public byte[] Data { get; set; }
    }
}
