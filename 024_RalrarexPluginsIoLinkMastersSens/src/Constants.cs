/*
 * Holds the fixed type identifier string used by this plugin.
 */
namespace Ralrarex.Plugins.IoLinkMasters.SensControl;

internal static class Constants
{
    public const string MasterType = "IOLINKMASTERTYPE_LORSAVO_SENSCONTROL";
}
