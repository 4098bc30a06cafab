/*
 * Tree node for a process-data item whose children are value entries built by an item factory.
 * GenerateChildren turns either each sub-item of a record, or the single item, into a MenuValue.
 * It adds unit, scaling and display format when the optional ProcessDataRef holds matching info,
 * then passes the MenuValue to the factory with this node as parent. UniqueId reuses the data
 * item's Id.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Reference;
using Ralrarex.Common.Import.IoLink.UserInterface;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public abstract class ProcessDataValuesViewModel : IoddConditionalNodeItemViewModel, IIdentity
    {
        private readonly IIoddItemFactory _factory;
        private readonly ProcessDataRef _processDataRef;
        protected readonly DataItemBase DataItem;

        protected ProcessDataValuesViewModel(string name, DataItemBase dataItem, IIoddItemFactory factory, IIoddItem parent,
            ProcessDataRef processDataRef = null) : base(name, parent)
        {
            DataItem = dataItem;
            _factory = factory;
            _processDataRef = processDataRef;
            // Starts expanded, so the value entries are visible when the tree is first shown.
            IsExpanded = true;
        }

        public string UniqueId => DataItem.Id;

        protected override IEnumerable<IIoddItem> GenerateChildren()
        {
            var items = new List<IIoddItem>();

            if (DataItem is RecordItem recordItem)
            {
                foreach (var item in recordItem.Items)
                {
                    // Each record sub-item is matched to display info by its SubIndex. Without a
                    // match, the MenuValue carries only the item, with no unit, scaling or format.
                    var processDataRecordItemInfo = GetProcessDataRecordItemInfo(item.RecordInfo.SubIndex);
                    var menuValue = processDataRecordItemInfo == null
                        ? new MenuValue(item)
                        : new MenuValue(item, processDataRecordItemInfo.Unit,
                            processDataRecordItemInfo.Scaling, processDataRecordItemInfo.DisplayFormat,
                            item.AccessRights);

                    items.AddRange(_factory.Create(menuValue, this));
                }
            }
            else
            {
                // A non-record item uses only the first info in the reference. When there is no
                // reference or no info, it gets a plain MenuValue.
                var processDataInfo = _processDataRef?.Items.FirstOrDefault();
                var menuValue = processDataInfo == null
                    ? new MenuValue(DataItem)
                    : new MenuValue(DataItem, processDataInfo.Unit,
                        processDataInfo.Scaling, processDataInfo.DisplayFormat,
                        DataItem.AccessRights);

                items.AddRange(_factory.Create(menuValue, this));
            }

            return items;
        }

        private ProcessDataInfo GetProcessDataRecordItemInfo(int subIndex)
            => _processDataRef?.Items.FirstOfType<ProcessDataRecordItemInfo>(x => x.SubIndex == subIndex);
    }
}
