/*
 * Lets a type switch a licensed feature on or off, each returning a bool.
 */
namespace Ralrarex.Common.Flex.Utils;

public interface IHaveLicensedFeature
{
    bool EnableLicense();
    bool DisableLicense();
}
