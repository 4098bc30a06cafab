/*
 * Checks whether a product key string, such as one from ILicensableComponent, is licensed.
 */
namespace Ralrarex.Common.PluginInterfaces
{
    public interface ILicenseValidator
    {
        bool IsLicensed(string productKey);
    }
}
