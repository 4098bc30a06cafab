/*
 * Output-direction process-data node. Child generation comes from the base class, and the wrapped
 * data item is exposed as Item through IHaveDataItem, without the input interface.
 */
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Reference;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public class ProcessDataOutValuesViewModel : ProcessDataValuesViewModel, IHaveDataItem
    {
        public ProcessDataOutValuesViewModel(string name, DataItemBase dataItem, IIoddItemFactory factory, IIoddItem parent,
            ProcessDataRef processDataRef = null)
            : base(name, dataItem, factory, parent, processDataRef)
        {
        }

        public DataItemBase Item => DataItem;
    }
}
