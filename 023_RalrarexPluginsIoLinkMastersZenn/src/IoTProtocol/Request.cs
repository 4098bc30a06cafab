/*
 * Models one outgoing protocol message whose JSON field names cid, adr, code and data come from
 * JsonProperty attributes. The constructor sets the correlation id and address, sets code to the
 * string "request", and starts with an empty data dictionary for callers to fill.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public class Request
    {
        [JsonProperty("cid")]
        public int CorrelationId { get; private set; }
        [JsonProperty("adr")]
        public string Address { get; set; }
        [JsonProperty("code")]
        public string Code { get; private set; }
        [JsonProperty("data")]
        public Dictionary<string, object> Data { get; set; }

        public Request(CodeId code, int correlationId, string address)
        {
            Code = "request";
            Address = address;
            CorrelationId = correlationId;
            Data = new Dictionary<string, object>();
        }

        /// <summary>
        /// The property is static, so one provider is shared by all requests, and nothing in this
        /// class reads it.
        /// </summary>
        public static ICorrelationIdProvider CorrelationIdProvider { get; set; }
    }
}
