using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Signals
{
    public interface ISignalIdBuilder
    {
        /// <summary>
        /// Create a unique signal id
        /// </summary>
        string Build(IDataItem dataItem);
    }
}
