/*
 * Converts requests to JSON and replies back with Newtonsoft.Json; the ! operator has no runtime
 * effect, so a JSON null still yields null.
 */
using Newtonsoft.Json;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    internal class IoTSerializer : IIotSerialier
    {
        public string Serialize(Request request)
        {
            return JsonConvert.SerializeObject(request);
        }

        public T Deserialize<T>(string response)
        {
            return JsonConvert.DeserializeObject<T>(response)!;
        }
    }
}
