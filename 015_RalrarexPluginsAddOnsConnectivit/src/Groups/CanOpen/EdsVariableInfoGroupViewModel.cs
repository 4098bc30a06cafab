/*
 * Group panel beside the CANopen table that shows details of the selected data item: index, data
 * type, access and bit size. SetItem stores the item and calls Refresh, and every displayed
 * property is computed from DataItem when read, returning an empty string or "-" when there is no
 * item. SetTab makes the panel visible only on tabs whose menu tree type has the Application or
 * Communication flag.
 */
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen
{
	public class EdsVariableInfoGroupViewModel : GroupContentViewModelBase,
		IDependOnSelectedDataItem,
		IDependOnSelectedTab
	{
		public override string DisplayName => "Object Info";

		public override int SortingIndex => 1;

		public string IndexCaption => DataItem is ICompositeDataItem ? "Index:" : "Index / subindex:";

		public string Index => GetIndexString();

		public string DataType => DataItem?.DataType.ToString();

		public bool HasDataItem => DataItem != null;

		public bool HasNoDataItem => !HasDataItem;

		/// <summary>
		/// Any access value outside the four listed cases is shown as the Unknown
		/// description.
		/// </summary>
		public string Access
		{
			get
			{
				if (DataItem == null)
				{
					return string.Empty;
				}

				switch (DataItem.AccessRights)
				{
					case Common.Import.DataItem.Access.ReadWrite:
					case Common.Import.DataItem.Access.ReadOnly:
					case Common.Import.DataItem.Access.WriteOnly:
					case Common.Import.DataItem.Access.Unknown:
						break;
					default:
						return Common.Import.DataItem.Access.Unknown.GetDescription();
				}

				return DataItem.AccessRights.GetDescription();
			}
		}

		/// <summary>
		/// A bit length of 8 yields "8 bit"; zero, a negative length or a missing item yields "-".
		/// </summary>
		public string Size => DataItem?.BitLength is > 0 and var size ? $"{size} bit" : "-";

		public IDataItem DataItem { get; set; }

		public void SetItem(IHaveDataItem entry)
		{
			DataItem = entry?.Item;
			Refresh();
		}

		public void SetTab(ITabItem tab)
			=> IsVisible = tab is IHaveMenuTreeType treeTypeTab
			&& treeTypeTab.MenuTreeType.HasAnyFlag(Common.Devices.DeviceMenu.MenuTreeType.Application, Common.Devices.DeviceMenu.MenuTreeType.Communication);

		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
			=> doc is CanOpenTableViewModel;

		private string GetIndexString()
		{
			if (DataItem == null)
			{
				return string.Empty;
			}

			// Composite items show only the index as four hex digits, e.g. 0x1018; others append
			// the subindex as two hex digits, so index 0x1018 with subindex 2 gives 0x1018-02.
			return DataItem is ICompositeDataItem
				? $"0x{DataItem.Index:X4}"
				: $"0x{DataItem.Index:X4}-{DataItem.GetSubIndex():X2}";
		}
	}
}
