/*
 * Talks to an IO-Link master over HTTP and JSON. Each public call builds a route relative to the
 * base URI and goes through Get or Post, and Read either turns the answer into a JToken or throws.
 * Results are mapped from the API's enums onto the plugin's PortState, PortMode,
 * PortModeConfiguration and Pin2Mode. Several calls catch ApiException and return a return code,
 * false, null or an empty list instead. No call catches IoLinkMasterUnauthorizedException. The
 * HttpClient is the only mutable state: SetCredentials replaces it and Dispose releases it.
 */
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;
using Ralrarex.Common.IoLink.JsonIntegration.NSwagGenerated.Generated;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.IoLink.JsonIntegration.NSwagGenerated;

/// <summary>
/// Client of the REST API of the IO-Link JSON integration (routes under /iolink/v1) for master 1 of
/// a gateway. A device is addressed by its default alias "master1port{n}". Reads go without a login;
/// the master asks for the credentials set by SetCredentials where it needs them.
/// </summary>
public class JsonIoLinkApi : IJsonIoLinkApi
{
    /// <summary>
    /// Fixes every route to master 1, including the device alias used in DevicePath.
    /// </summary>
    private const int MasterNumber = 1;

    /// <summary>
    /// With StringEnumConverter, enum values in request bodies go out as their names, e.g.
    /// "IOLINK_AUTOSTART", not as numbers.
    /// </summary>
    private static readonly JsonSerializerSettings Settings = new() { Converters = { new StringEnumConverter() } };

    private readonly Uri _baseUri;
    private readonly TimeSpan _timeout;
    private HttpClient _httpClient;

    public JsonIoLinkApi(string ipAddress, int port, int timeOutInSec)
    {
        // The trailing slash is needed: relative routes such as "masters/1/identification" are
        // appended after "v1/"; without it, URI resolution would replace the "v1" segment.
        _baseUri = new Uri($"http://{ipAddress}:{port}/iolink/v1/");
        _timeout = TimeSpan.FromSeconds(timeOutInSec);
        // The first client has no credentials until SetCredentials is called.
        _httpClient = CreateHttpClient(null);
    }

    public async Task<DeviceState[]> GetDeviceStates(int[] portIds)
    {
        // All ports are queried at once, and Task.WhenAll returns the states in the order of
        // portIds.
        return await Task.WhenAll(portIds.Select(async portId =>
        {
            var state = new DeviceState { PortId = portId };
            try
            {
                var status = await Get($"masters/{MasterNumber}/ports/{portId}/status");
                // A missing statusInfo gives null, which ToPortState maps to Unknown.
                state.State = ToPortState(status["statusInfo"]?.ToObject<PortStatusGetStatusInfo>());
            }
            catch (ApiException e)
            {
                // On an error, State keeps its default and ReturnCode holds the HTTP status; on
                // success, ReturnCode stays 0.
                state.ReturnCode = e.StatusCode;
            }

            return state;
        }));
    }

    public Task<ProcessData> GetProcessData(int portId)
    {
        return GetProcessData(portId, "getdata");
    }

    public Task<ProcessData> GetProcessDataOut(int portId)
    {
        return GetProcessData(portId, "setdata");
    }

    public async Task SetProcessData(int portId, byte[] data)
    {
        // A null array is sent as an empty one, and the data is always flagged valid.
        await Post($"{DevicePath(portId)}/processdata/value", new { iolink = new { valid = true, value = data ?? [] } });
    }

    public async Task<byte[]> GetParameter(int portId, int index, int subindex)
    {
        var result = await Get(ParameterPath(portId, index, subindex));
        return result["value"]!.ToObject<byte[]>()!;
    }

    public async Task SetParameter(int portId, int index, int subindex, byte[] value)
    {
        await Post(ParameterPath(portId, index, subindex), new { value });
    }

    public async Task<PortMode[]> GetPortModes(int[] portIds)
    {
        return await Task.WhenAll(portIds.Select(async portId =>
        {
            var configuration = await Get($"masters/{MasterNumber}/ports/{portId}/configuration");
            // Autostart maps to PortMode.IoLink; any mode not listed, such as DEACTIVATED, maps to
            // Disabled.
            return configuration["mode"]!.ToObject<PortConfigurationGetMode>() switch
            {
                PortConfigurationGetMode.IOLINK_MANUAL => PortMode.IoLinkManual,
                PortConfigurationGetMode.IOLINK_AUTOSTART => PortMode.IoLink,
                PortConfigurationGetMode.DIGITAL_INPUT => PortMode.DigitalIn,
                PortConfigurationGetMode.DIGITAL_OUTPUT => PortMode.DigitalOut,
                _ => PortMode.Disabled
            };
        }));
    }

    public async Task<IMasterInfo> GetMasterInfo()
    {
        var identification = await Get($"masters/{MasterNumber}/identification");
        // The explicit string casts give null for a field that is absent from the answer.
        return new MasterInfo(
            (string)identification["productName"],
            (string)identification["firmwareRevision"],
            (string)identification["serialNumber"],
            (string)identification["masterId"],
            (string)identification["masterType"]);
    }

    /// <summary>
    /// A port without a device (or no port, -1) has no events.
    /// </summary>
    public async Task<List<(string EventTime, IoLinkEvent IoLinkEvent)>> GetEvents(int portId)
    {
        JToken events;
        try
        {
            events = await Get($"{DevicePath(portId)}/events");
        }
        catch (ApiException)
        {
            // Any ApiException, for example a port without a device, yields an empty list instead
            // of an error.
            return [];
        }

        return events.Select(e =>
        {
            var message = e["message"]!;
            // Matches the numbering of IoLinkEvent: APPEARS 1, DISAPPEARS 2, anything else (single
            // shot) 0.
            var mode = (string)message["mode"] switch
            {
                "APPEARS" => (byte)1,
                "DISAPPEARS" => (byte)2,
                _ => (byte)0
            };
            var severity = (byte)e["severity"]!.ToObject<EventSeverity>();
            // The instance is set to 0 here and the time is passed on as the master's string.
            return ((string)e["time"], new IoLinkEvent(mode, severity, 0, (int)message["code"]!));
        }).ToList();
    }

    public Task<bool> SetPortModeConfiguration(int portId, PortModeConfiguration portModeConfiguration)
    {
        // Returns false when the master answers with an error.
        return PostConfiguration(portId, new { mode = ToPostMode(portModeConfiguration) });
    }

    public Task<bool> SetPortConfiguration(int portId, PortConfiguration portConfiguration)
    {
        // Pin 2 (I/Q) of the port: automatic DIO is the pin driven as digital output.
        var iqConfiguration = portConfiguration.Pin2Mode switch
        {
            Pin2Mode.DigitalInput => PortConfigurationPostIqConfiguration.DIGITAL_INPUT,
            Pin2Mode.AutomaticDio => PortConfigurationPostIqConfiguration.DIGITAL_OUTPUT,
            _ => PortConfigurationPostIqConfiguration.NOT_SUPPORTED
        };

        // Mode and pin 2 setting go in one request, so the master gets both together.
        return PostConfiguration(portId, new { mode = ToPostMode(portConfiguration.PortMode), iqConfiguration });
    }

    public PortConfiguration? GetPortConfiguration(int portId)
    {
        try
        {
            // Task.Run moves the awaits onto the thread pool, and GetResult then blocks the caller
            // until the answer arrives. GetResult rethrows the original exception, so ApiException
            // is caught below rather than wrapped.
            var configuration = Task.Run(() => Get($"masters/{MasterNumber}/ports/{portId}/configuration")).GetAwaiter().GetResult();

            var portMode = configuration["mode"]!.ToObject<PortConfigurationGetMode>() switch
            {
                PortConfigurationGetMode.IOLINK_MANUAL => PortModeConfiguration.IoLinkManual,
                PortConfigurationGetMode.IOLINK_AUTOSTART => PortModeConfiguration.IoLinkAutostart,
                PortConfigurationGetMode.DIGITAL_INPUT => PortModeConfiguration.IoLinkDigitalInput,
                PortConfigurationGetMode.DIGITAL_OUTPUT => PortModeConfiguration.IoLinkDigitalOutput,
                _ => PortModeConfiguration.Deactivated
            };
            // A missing iqConfiguration reads as null and maps to NotSupported.
            var pin2Mode = configuration["iqConfiguration"]?.ToObject<PortConfigurationPostIqConfiguration>() switch
            {
                PortConfigurationPostIqConfiguration.DIGITAL_INPUT => Pin2Mode.DigitalInput,
                PortConfigurationPostIqConfiguration.DIGITAL_OUTPUT => Pin2Mode.AutomaticDio,
                _ => Pin2Mode.NotSupported
            };

            return new PortConfiguration(portMode, pin2Mode);
        }
        catch (ApiException)
        {
            return null;
        }
    }

    /// <summary>
    /// Requests from now on carry the credentials, by the given scheme; a missing user name or
    /// password leaves them without.
    /// </summary>
    public void SetCredentials(AuthenticationSchemes scheme, string userName, string password, string? ipAddress = null)
    {
        // If either the user name or the password is null, the client has no credentials.
        var credentials = userName == null || password == null
            ? null
            : new CredentialCache { { _baseUri, scheme.ToString(), new NetworkCredential(userName, password) } };

        var oldClient = _httpClient;
        // A handler's credentials are fixed once the client exists, so a new client is built and
        // swapped in before the old one is disposed.
        _httpClient = CreateHttpClient(credentials);
        oldClient.Dispose();
    }

    public async Task<int> GetMasterVendorId()
    {
        var identification = await Get($"masters/{MasterNumber}/identification");
        return (int)identification["vendorId"]!;
    }

    public void Dispose()
    {
        _httpClient.Dispose();
    }

    /// <summary>
    /// For example, port 3 gives "devices/master1port3".
    /// </summary>
    private static string DevicePath(int portId) => $"devices/master{MasterNumber}port{portId}";

    private static string ParameterPath(int portId, int index, int subindex)
    {
        // Subindex 0 addresses the whole index. For example, index 16 with subindex 2 gives
        // ".../parameters/16/subindices/2/value?format=byteArray".
        return subindex == 0
            ? $"{DevicePath(portId)}/parameters/{index}/value?format=byteArray"
            : $"{DevicePath(portId)}/parameters/{index}/subindices/{subindex}/value?format=byteArray";
    }

    private static PortState ToPortState(PortStatusGetStatusInfo? statusInfo)
    {
        // Deactivated and digital C/Q ports have no IO-Link state and map to Undefined; null or
        // any unlisted status maps to Unknown.
        return statusInfo switch
        {
            PortStatusGetStatusInfo.DEVICE_ONLINE => PortState.Operate,
            PortStatusGetStatusInfo.DEVICE_STARTING => PortState.Preoperate,
            PortStatusGetStatusInfo.COMMUNICATION_LOST => PortState.NotConnected,
            PortStatusGetStatusInfo.INCORRECT_DEVICE => PortState.Error,
            PortStatusGetStatusInfo.DEACTIVATED or PortStatusGetStatusInfo.DIGITAL_INPUT_C_Q or PortStatusGetStatusInfo.DIGITAL_OUTPUT_C_Q => PortState.Undefined,
            _ => PortState.Unknown
        };
    }

    private static PortConfigurationPostMode ToPostMode(PortModeConfiguration portModeConfiguration)
    {
        // Any value not listed is posted as DEACTIVATED.
        return portModeConfiguration switch
        {
            PortModeConfiguration.IoLinkManual => PortConfigurationPostMode.IOLINK_MANUAL,
            PortModeConfiguration.IoLinkAutostart => PortConfigurationPostMode.IOLINK_AUTOSTART,
            PortModeConfiguration.IoLinkDigitalInput => PortConfigurationPostMode.DIGITAL_INPUT,
            PortModeConfiguration.IoLinkDigitalOutput => PortConfigurationPostMode.DIGITAL_OUTPUT,
            _ => PortConfigurationPostMode.DEACTIVATED
        };
    }

    /// <summary>
    /// True when the master took the configuration.
    /// </summary>
    private async Task<bool> PostConfiguration(int portId, object configuration)
    {
        try
        {
            await Post($"masters/{MasterNumber}/ports/{portId}/configuration", configuration);
            return true;
        }
        catch (ApiException)
        {
            return false;
        }
    }

    private async Task<ProcessData> GetProcessData(int portId, string direction)
    {
        var processData = new ProcessData { PortId = portId };
        try
        {
            // "getdata" reads the device's input data, and "setdata" reads back the output data
            // last set.
            var iolink = (await Get($"{DevicePath(portId)}/processdata/{direction}/value"))["iolink"]!;
            processData.Data = iolink["value"]!.ToObject<byte[]>()!;
            // Data the device marks invalid count as not read.
            processData.ReturnCode = (bool)iolink["valid"]! ? 0 : 1;
        }
        catch (ApiException e)
        {
            // On an error, Data stays null and ReturnCode holds the HTTP status.
            processData.ReturnCode = e.StatusCode;
        }

        return processData;
    }

    private async Task<JToken> Get(string route)
    {
        // The response is disposed once Read has taken its body.
        using var response = await _httpClient.GetAsync(route);
        return await Read(response);
    }

    private async Task<JToken> Post(string route, object body)
    {
        // The body is serialized with Settings, so enums are sent by name.
        using var content = new StringContent(JsonConvert.SerializeObject(body, Settings), Encoding.UTF8, "application/json");
        using var response = await _httpClient.PostAsync(route, content);
        return await Read(response);
    }

    /// <summary>
    /// The answer's JSON; a refused login throws IoLinkMasterUnauthorizedException, any other error
    /// an ApiException with the master's error object.
    /// </summary>
    private static async Task<JToken> Read(HttpResponseMessage response)
    {
        var text = await response.Content.ReadAsStringAsync();

        // 401 is checked before the general failure test so that it gets its own exception type.
        if (response.StatusCode == HttpStatusCode.Unauthorized)
        {
            throw new IoLinkMasterUnauthorizedException("The master refused the user's credentials.");
        }

        if (!response.IsSuccessStatusCode)
        {
            ErrorObject? error = null;
            try
            {
                // An empty body deserializes to null, which leads to the fallback object below.
                error = JsonConvert.DeserializeObject<ErrorObject>(text);
            }
            catch (JsonException)
            {
                // The body is no error object; the status tells the error.
            }

            var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
            // Without a usable error body, the status code and reason phrase fill in the error
            // object.
            throw new ApiException<ErrorObject>($"{response.RequestMessage?.RequestUri} failed.", (int)response.StatusCode, text, headers,
                error ?? new ErrorObject { Code = (int)response.StatusCode, Text = response.ReasonPhrase }, null);
        }

        // An empty success body, as a POST may return, becomes an empty object; indexing it then
        // gives null instead of a parse error.
        return string.IsNullOrEmpty(text) ? new JObject() : JToken.Parse(text);
    }

    private HttpClient CreateHttpClient(ICredentials? credentials)
    {
        // The timeout applies to each request made through this client.
        return new HttpClient(new SocketsHttpHandler { Credentials = credentials })
        {
            BaseAddress = _baseUri,
            Timeout = _timeout
        };
    }
}
