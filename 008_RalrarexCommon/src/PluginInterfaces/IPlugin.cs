/*
 * Disposable plugin with a unique name, a display name, major and minor version numbers and an
 * OnLoaded callback.
 */
using System;

namespace Ralrarex.Common.PluginInterfaces
{
    public interface IPlugin : IDisposable
    {
        string PluginUniqueName { get; }
        string PluginDisplayName { get; }
        int PluginMajorVersion { get; }
        int PluginMinorVersion { get; }
        void OnLoaded();
    }
}
