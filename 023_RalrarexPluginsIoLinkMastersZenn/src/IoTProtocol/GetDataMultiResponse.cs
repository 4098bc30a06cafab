/*
 * Models a multi-path read reply, where each requested path maps to its own ResponseData entry.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public class GetDataMultiResponse : Response
    {
        [JsonProperty("data")]
        public Dictionary<string, ResponseData> Data { get; set; }
    }
}
