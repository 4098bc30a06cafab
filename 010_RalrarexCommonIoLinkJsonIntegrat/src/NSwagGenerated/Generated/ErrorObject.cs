using Newtonsoft.Json;

namespace Ralrarex.Common.IoLink.JsonIntegration.NSwagGenerated.Generated
{
    /// <summary>
    /// The error body of the JSON integration: the master's error code and text, and where the
    /// device refused the request, its IO-Link error.
    /// </summary>
    public class ErrorObject
    {
        [JsonProperty("code")]
        public int Code { get; set; }

        [JsonProperty("message")]
        public string Text { get; set; }

        [JsonProperty("iolinkError", NullValueHandling = NullValueHandling.Ignore)]
        public IolinkError IolinkError { get; set; }
    }

    /// <summary>
    /// An IO-Link ErrorType (e.g. 0x8011, index not available) with its text.
    /// </summary>
    public class IolinkError
    {
        [JsonProperty("code")]
        public int Code { get; set; }

        [JsonProperty("message")]
        public string Text { get; set; }
    }
}
