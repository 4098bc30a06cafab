namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.ConditionHandling
{
    public class Variant : IntegerConditionValidator
    {
        /// <summary>
        /// Registered under "Variant", matching the type name.
        /// </summary>
        public Variant(IConditionValueReader valueReader) : 
            base("Variant", () => (uint)valueReader.ReadProductVariant())
        {
        }
    }
}
