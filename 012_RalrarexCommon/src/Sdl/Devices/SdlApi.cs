using System;
using Lorsavo.Sdl.SdlClientLibrary.Uds;

namespace Ralrarex.Common.Sdl.Devices;

/// <summary>
/// A device reached over SDL: Open builds the service layer of the SDL client library (the
/// function given opens the line), Close disposes it.
/// </summary>
public class SdlApi : ISdlApi
{
    private readonly Func<IServiceLayer> _open;

    public SdlApi(string pluginUniqueName, Func<IServiceLayer> open)
    {
        PluginUniqueName = pluginUniqueName;
        _open = open;
    }

    public string PluginUniqueName { get; }

    public IServiceLayer ServiceLayer { get; private set; }

    public void Open()
    {
        ServiceLayer ??= _open();
    }

    public void Close()
    {
        ServiceLayer?.Dispose();
        ServiceLayer = null;
    }
}
