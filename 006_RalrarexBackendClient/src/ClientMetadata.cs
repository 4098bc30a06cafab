/*
 * Carries the four values the backend client sends as default headers.
 */
namespace Ralrarex.Backend.Client
{
    public class ClientMetadata
    {
        public string ApplicationVersion { get; set; }
        public string ApplicationVariant { get; set; }
        public string ApplicationSecret { get; set; }
        public string SystemId { get; set; }
    }
}
