/*
 * Group panel that switches the SDO tab of a CANopen table between decimal and hex display.
 * IsGroupAssociatedWith remembers the CANopen table it is asked about, UpdateCurrentItem then
 * looks in that table's tabs for the one named SDO, and the chosen format is applied to every
 * parameter leaf of that tab. The flag and the button caption change together, and the caption
 * names the format the next click switches to.
 */
using System.Linq;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.ViewModels;
using MoreLinq;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen
{
	public class SwitchDisplayHandlerViewModel : GroupContentViewModelBase, IDependOnSelectedTab
	{
		private const string SwitchToHexText = "Switch to Hex";
		private const string SwitchToDecimalText = "Switch to Decimal";

		private string _buttonFormatText = SwitchToHexText;
		/// <summary>
		/// Decimal is the starting format, matching the initial caption that offers a switch to
		/// hex.
		/// </summary>
		private bool _isDisplayFormatDecimal = true;
		private CanOpenTableViewModel _canOpenTableVm;
		private TabViewModel _sdoTabVm;

		public string ButtonFormatText
		{
			get => _buttonFormatText;
			set => Set(ref _buttonFormatText, value);
		}

		public override string DisplayName => "Switch Display Format";

		public override int SortingIndex => 8;

		public void SetTab(ITabItem tab)
			=> IsVisible = tab.DisplayName == "SDO";

		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
		{
			if (doc is not CanOpenTableViewModel canOpenDoc)
			{
				return false;
			}

			_canOpenTableVm = canOpenDoc;

			return true;
		}

		public override void UpdateCurrentItem(IItemModelContainer item)
		{
			base.UpdateCurrentItem(item);
			// Relies on IsGroupAssociatedWith having stored the table first; once found, the SDO
			// tab stays stored even if a later search finds none.
			FindSdoTab(_canOpenTableVm);

			if (_sdoTabVm == null)
			{
				return;
			}

			UpdateDisplayFormatOfParameters();
		}

		public void ChangeDisplayFormat()
		{
			if (_isDisplayFormatDecimal)
			{
				ChangeButtonStatusToHex();
			}
			else
			{
				ChangeButtonStatusToDecimal();
			}

			UpdateDisplayFormatOfParameters();
		}

		private void UpdateDisplayFormatOfParameters()
		{
			if (_sdoTabVm == null)
			{
				return;
			}

			((IItemViewModel)_sdoTabVm.TabItem).GetLeaves(x => x.GetChildren())
				.OfType<IParameterViewModel>()
				.ForEach(HandleParameterFormatChange);
		}

		private void ChangeButtonStatusToHex()
		{
			_isDisplayFormatDecimal = false;
			ButtonFormatText = SwitchToDecimalText;
		}

		private void ChangeButtonStatusToDecimal()
		{
			_isDisplayFormatDecimal = true;
			ButtonFormatText = SwitchToHexText;
		}

		private void FindSdoTab(IDocViewModel doc)
		{
			if (doc is not CanOpenTableViewModel canOpenTable)
			{
				return;
			}

			foreach (var tabVm in canOpenTable.TabBarViewModel.Tabs)
			{
				if (tabVm == null || !tabVm.TabItem.DisplayName.Equals("SDO"))
				{
					continue;
				}

				_sdoTabVm = tabVm;
				break;
			}
		}

		private void HandleParameterFormatChange(IParameterViewModel parameter)
		{
			// Parameters with no formats, or without the wanted one, keep their current format;
			// e.g. with decimal chosen, a parameter lacking a Number format is left as it is.
			if (!parameter.ValueEditor.AvailableFormats.Any())
			{
				return;
			}

			var desiredType =
				_isDisplayFormatDecimal ? DisplayFormatType.Number : DisplayFormatType.Hex;

			if (!parameter.ValueEditor.AvailableFormats.ContainsType(desiredType, out var desiredFormat))
			{
				return;
			}

			parameter.ValueEditor.SelectedFormat = desiredFormat;
		}
	}
}
