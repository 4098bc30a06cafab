namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.ConditionHandling
{
    public class Variant : IntegerConditionValidator
    {
        /// <summary>
        /// Registered under "ProductMajorVersion", so the type name and condition name differ.
        /// </summary>
        public Variant(IConditionValueReader valueReader) : 
            base("ProductMajorVersion", valueReader.ReadProductMajorVersion)
        {
        }
    }
}
