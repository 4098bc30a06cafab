namespace Ralrarex.Common.PluginInterfaces.AddOn
{
    /// <summary>
    /// Marks a plugin that adds a module of its own, such as the catalog.
    /// </summary>
    public interface IAddOn : IPlugin
    {
    }
}
