/*
 * Checks a firmware file's UpdateCompatibilityVersion condition against the value the condition
 * value reader reports through ReadUpdateCompatibilityVersion.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.ConditionHandling
{
    public class UpdateCompatibilityVersion : IntegerConditionValidator
    {
        public UpdateCompatibilityVersion(IConditionValueReader valueReader) : 
            base("UpdateCompatibilityVersion", valueReader.ReadUpdateCompatibilityVersion)
        {
        }
    }
}
