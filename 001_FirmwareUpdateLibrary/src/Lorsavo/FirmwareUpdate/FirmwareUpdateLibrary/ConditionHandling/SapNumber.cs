/*
 * String condition whose device value comes from the reader's SAP number read.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.ConditionHandling;

public class SapNumber : StringConditionValidator
{
    public SapNumber(IConditionValueReader valueReader)
        : base(StringTable.bj(26087), valueReader.ReadSapNumber)
    {
    }
}
