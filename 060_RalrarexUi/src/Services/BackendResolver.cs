using Ralrarex.Backend.Contracts;
using Ralrarex.Common.App;

namespace Ralrarex.Ui.Services;

/// <summary>
/// The backend's address is the setting Backend:DefaultUri of appSettings.json: a host (reached
/// over https), or an address with its scheme.
/// </summary>
public class BackendResolver : IBackendResolver
{
    private readonly AppSettings _appSettings;

    public BackendResolver(AppSettings appSettings)
    {
        _appSettings = appSettings;
    }

    public string GetBackendUri()
    {
        return _appSettings.Get("Backend:DefaultUri");
    }
}
