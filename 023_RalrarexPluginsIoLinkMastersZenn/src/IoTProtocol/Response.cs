/*
 * Maps the JSON fields code, cid and error of a reply, using the same cid field name as Request.
 */
using Newtonsoft.Json;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public class Response
    {
        [JsonProperty("code")]
        public int Code { get; set; }
        [JsonProperty("cid")]
        public int CorrelationId { get; set; }
        [JsonProperty("error")]
        public string ErrorCode { get; set; }
    }
}
