namespace Ralrarex.Common.PluginInterfaces.IoLinkMaster
{
    /// <summary>
    /// Marks a plugin that brings support for a kind of IO-Link master.
    /// </summary>
    public interface IIoLinkMasterPlugin : IPlugin
    {
    }
}
