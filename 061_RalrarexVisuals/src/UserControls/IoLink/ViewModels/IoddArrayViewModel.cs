/*
 * Presents an array data item as a tree node whose children come from the array's elements. Each
 * element gets a new menu item that carries its own data item metadata and the other metadata of
 * the array's menu item. The item factory turns that menu item into child view models with this
 * node as their parent. Reading goes through the array's sensor variable on a worker thread, and
 * the read and write menu entries appear only when a device is present.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
	public class IoddArrayViewModel : IoddNodeItemViewModel, IIdentity, IHaveDataItem
	{
		readonly ICompositeDataItem _arrayItem;
		readonly IMenuItem _arrayMenuItem;
		readonly ISensorVariable<IEnumerable<ISensorVariable>> _arrayVariable;
		readonly bool _hasDevice;
		readonly IIoddItemFactory _ioddItemFactory;

		public IoddArrayViewModel(
			ICompositeDataItem arrayItem,
			IIoddItemFactory ioddItemFactory,
			ISensorVariable<IEnumerable<ISensorVariable>> arrayVariable,
			IMenuItem arrayMenuItem,
			bool hasDevice) : base(arrayItem.Name)
		{
			_arrayItem = arrayItem;
			_ioddItemFactory = ioddItemFactory;
			_arrayVariable = arrayVariable;
			_arrayMenuItem = arrayMenuItem;
			_hasDevice = hasDevice;
		}

		public string UniqueId => _arrayItem.Id;

		public IDataItem Item => _arrayItem;

		public override Task ReadFromDeviceAsync()
		{
			// Task.Run keeps the device read off the calling thread.
			return Task.Run(() => _arrayVariable.ReadFromDevice());
		}

		protected override IEnumerable<IIoddItem> GenerateChildren()
		{
			// want to ignore some metadata for the children
			var metaDataToInherit = _arrayMenuItem.MetaData
				.Where(x => !(x is DataItemMetaData))
				.ToArray();

			return _arrayItem.Items.SelectMany(i =>
			{
				var baseMenuItem = new MenuItem(i.Id, i.Name);
				baseMenuItem.MetaData.Add(new DataItemMetaData(i));
				baseMenuItem.MetaData.AddValidRange(metaDataToInherit);
				// The factory can return several items for one element, which is why the results
				// are flattened with SelectMany.
				return _ioddItemFactory.Create(baseMenuItem, this);
			});
		}

		protected override List<ContextMenuItemViewModel> BuildContextMenu()
		{
			var contextMenu = base.BuildContextMenu();
			if (_hasDevice)
			{
				contextMenu.Add(new ContextMenuItemViewModel("Read from device", () => ReadFromDeviceAsync()));
				// WriteToDevice comes from the base node class.
				contextMenu.Add(new ContextMenuItemViewModel("Write to device", WriteToDevice));
			}
			return contextMenu;
		}
	}
}
