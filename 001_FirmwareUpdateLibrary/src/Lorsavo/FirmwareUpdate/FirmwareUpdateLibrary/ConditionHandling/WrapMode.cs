/*
 * Checks a firmware file's condition named "SensorWrapMode", not "WrapMode", against the value
 * from the reader's ReadWrapMode.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.ConditionHandling
{
    public class WrapMode : IntegerConditionValidator
    {
        public WrapMode(IConditionValueReader valueReader) : 
            base("SensorWrapMode", valueReader.ReadWrapMode)
        {
        }
    }
}
