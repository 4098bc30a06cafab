/*
 * Exposes the product key that a component is licensed under.
 */
namespace Ralrarex.Common.PluginInterfaces
{
    public interface ILicensableComponent
    {
        string ProductKey { get; }
    }
}
