/*
 * Holds one path's result in a multi-path reply: a return code and an untyped value, which callers
 * read as a long or a string.
 */
using Newtonsoft.Json;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public class ResponseData
    {
        [JsonProperty("code")]
        public int Code { get; set; }
        [JsonProperty("data")]
        public object Data { get; set; }
    }
}
