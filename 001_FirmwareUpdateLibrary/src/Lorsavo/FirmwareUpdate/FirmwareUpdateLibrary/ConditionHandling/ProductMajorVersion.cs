/*
 * Integer condition matching the reader's product major version against the allowed values.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.ConditionHandling;

public class ProductMajorVersion : IntegerConditionValidator
{
    public ProductMajorVersion(IConditionValueReader valueReader)
        : base(StringTable.bj(29369), valueReader.ReadProductMajorVersion)
    {
    }
}
