/*
 * Models a single read reply whose "data" object is kept as untyped values by key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public class GetDataResponse : Response
    {
        [JsonProperty("data")]
        public Dictionary<string, object> Data { get; set; }
    }
}
