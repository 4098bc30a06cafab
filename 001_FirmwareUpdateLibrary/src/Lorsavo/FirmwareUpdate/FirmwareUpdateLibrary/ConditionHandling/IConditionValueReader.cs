/*
 * Reads a product's identity values for condition checks: integer id and variant, unsigned
 * versions, SapNumber and produced software version.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.ConditionHandling
{
    public interface IConditionValueReader
    {
        int ReadProductId();
        int ReadProductVariant();
        uint ReadProductMajorVersion();
        uint ReadUpdateCompatibilityVersion();
        string ReadSapNumber();
        string ReadProducedSoftwareVersion();
    }
}
