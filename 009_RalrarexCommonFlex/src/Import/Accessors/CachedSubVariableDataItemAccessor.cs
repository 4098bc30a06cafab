/*
 * Serves reads for one data item and its direct children from the byte array given at
 * construction, not from the device. Each child's bytes are cut out by
 * FlexDataEncoder.ExtractSubItemData. Writing is reported as unsupported, and WriteVariable does
 * nothing.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Devices.FlexCom;
using Ralrarex.Common.Flex.MetaData;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;

namespace Ralrarex.Common.Flex.Import.Accessors
{
	public class CachedSubVariableDataItemAccessor : IDataItemFlexAccessorOverlay
	{
		private readonly byte[] _completeIndex;
		private readonly IDataItem _item;

		public CachedSubVariableDataItemAccessor(IDataItem item, byte[] completeIndex)
		{
			_item = item;
			_completeIndex = completeIndex;
		}

		public bool CanRead => true;
		public bool CanWrite => false;

		public bool IsOverlayFor(IDataItem dataItem)
		{
			if (dataItem.Index == _item.Index)
			{
				return true;
			}

			// This matches only one level down. A grandchild's parent index differs, and an item
			// without a parent matches only through its own index.
			var hasParentItem = dataItem.ParentItem?.Index == _item.Index;
			if (hasParentItem)
			{
				return true;
			}

			return false;
		}

		public void WriteVariable(IDataItem item, byte[] data)
		{
			WriteItem(item,  data);
		}

		public byte[] ReadVariable(IDataItem item)
		{
			// The array is fixed at construction, so any later change on the device is not
			// reflected here.
			return FlexDataEncoder.ExtractSubItemData(item, _completeIndex);
		}

		private void WriteItem(IDataItem item, byte[] data)
		{
		}
	}
}
