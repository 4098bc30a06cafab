/*
 * An IoddImportResult created with both base constructor arguments set to null.
 */
namespace Ralrarex.Common.Import.IoLink
{
    public class EmptyIoddResult : IoddImportResult
    {
        public EmptyIoddResult() : base(null, null)
        {

        }
    }

}
