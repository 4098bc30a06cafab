/*
 * Checks and applies master login credentials, using the authentication scheme and IP address
 * fixed at construction. CheckAuthentication tries a user name and password on a separate
 * short-lived client: it reads port 1's configuration and writes its port mode back. The shared
 * API client is not touched by that check. SetUserAuthentication fetches the stored credentials
 * for a master name and serial number and installs them on the shared client.
 */
using System.Net;
using System.Threading.Tasks;
using Ralrarex.Common.Configuration.JsonIoLinkMaster;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.IoLink.JsonIntegration.NSwagGenerated;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;

public class JsonIoLinkAuthenticationBehavior : IAuthenticationBehavior, IApiExtension
{
    private readonly IAuthenticationCredentialService _authenticationCredentialService;
    private readonly AuthenticationSchemes _authenticationScheme;
    private readonly string _ipAddress;
    private readonly int _port;
    private readonly IJsonIoLinkApi _jsonIoLinkApi;

    /// <summary>
    /// Represents the authentication implementation for the <see cref="JsonMasterApiBase"/>
    /// </summary>
    /// <param name="jsonIoLinkApi">JsonIoLinkAPI</param>
    /// <param name="authenticationCredentialService">authenticationCredentialService</param>
    /// <param name="scheme">scheme</param>
    /// <param name="ipAddress">ipAddress</param>
    /// <param name="port">Port</param>
    public JsonIoLinkAuthenticationBehavior(IJsonIoLinkApi jsonIoLinkApi
        , IAuthenticationCredentialService authenticationCredentialService
        , AuthenticationSchemes scheme
        , string ipAddress
        , int port)
    {
        _jsonIoLinkApi = jsonIoLinkApi;
        _authenticationScheme = scheme;
        _ipAddress = ipAddress;
        _port = port;
        _authenticationCredentialService = authenticationCredentialService;
    }

    /// <summary>
    /// Checks the authentication of a master device
    /// </summary>
    /// <param name="userName">userName</param>
    /// <param name="password">password</param>
    public async Task<bool> CheckAuthentication(string userName, string password)
    {
        // A separate client keeps the shared _jsonIoLinkApi credentials unchanged while the
        // candidate pair is tested.
        var tempApi = new NSwagGenerated.JsonIoLinkApi(_ipAddress, _port,5);

        tempApi.SetCredentials(_authenticationScheme, userName, password, _ipAddress);
        // This read sits outside the try block, so an exception here reaches the caller instead of
        // becoming false.
        var portConfiguration = tempApi.GetPortConfiguration(1);

        try
        {
            // Port 1's current mode is written back unchanged, so a successful check leaves the
            // configuration as it was; any exception counts as a failed check.
            return await tempApi.SetPortModeConfiguration(1, portConfiguration.PortMode);
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Gets the authentication Type Of <see cref="AuthenticationSchemes"/>
    /// </summary>
    public string GetAuthenticationType() => _authenticationScheme.ToString();

    /// <summary>
    /// Sets the user authentication of a master device 
    /// </summary>
    public void SetUserAuthentication(string masterName, string serialNumber)
    {
        var (userName, password) = GetAuthentication(masterName, serialNumber);
        _jsonIoLinkApi.SetCredentials(_authenticationScheme, userName, password, _ipAddress);
    }

    private (string?, string?) GetAuthentication(string masterName, string serialNumber)
    {
        var (userName, password) = _authenticationCredentialService.GetCredentials(masterName, serialNumber);
        // If either part is missing, both become null, so SetCredentials never gets a half-filled
        // pair; for example ("user", null) turns into (null, null).
        return userName == null || password == null
            ? ((string?, string?))(null, null)
            : (userName, password);
    }
}
