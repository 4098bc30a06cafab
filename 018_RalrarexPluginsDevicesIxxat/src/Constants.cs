/*
 * Holds the default name that the plugin shows as its display name.
 */
namespace Ralrarex.Plugins.Devices.Ixxat;

internal static class Constants
{
    internal const string DefaultDeviceName = "Ixxat VCI4";
}
