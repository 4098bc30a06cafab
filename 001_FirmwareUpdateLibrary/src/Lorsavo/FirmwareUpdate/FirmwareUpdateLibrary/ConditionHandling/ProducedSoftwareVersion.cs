/*
 * String condition whose device value comes from the reader's produced software version read.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.ConditionHandling;

public class ProducedSoftwareVersion : StringConditionValidator
{
    public ProducedSoftwareVersion(IConditionValueReader valueReader)
        : base(StringTable.bj(29345), valueReader.ReadProducedSoftwareVersion)
    {
    }
}
