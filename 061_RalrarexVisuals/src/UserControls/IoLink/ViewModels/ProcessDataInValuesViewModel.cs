/*
 * Input-direction process-data node. All child generation comes from the base class; this class
 * adds the input view-model interface and exposes the wrapped data item as Item through
 * IHaveDataItem.
 */
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Reference;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public class ProcessDataInValuesViewModel : ProcessDataValuesViewModel, IProcessDataInValuesViewModel, IHaveDataItem
    {
        public ProcessDataInValuesViewModel(string name, DataItemBase dataItem, IIoddItemFactory factory, IIoddItem parent,
            ProcessDataRef processDataRef = null)
            : base(name, dataItem, factory, parent, processDataRef)
        {
        }

        public DataItemBase Item => DataItem;
    }
}
