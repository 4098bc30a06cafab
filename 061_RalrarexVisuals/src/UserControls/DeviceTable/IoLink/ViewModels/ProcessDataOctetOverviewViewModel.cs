/*
 * Splits process data of a given bit size into octet view models and keeps selection and hover
 * consistent across them. One entry can span several octets, so the sub-index columns of all
 * octets are gathered into one list, and hover or selection on any column is mirrored to every
 * column with the same id. A selection sets SelectedIndexId, which raises SelectedIndexIdChanged
 * unless it comes through UpdateSelectedIndexIdSilent, and marks the lowest octet holding that id
 * as selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Reference;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels.ColumnViewModels;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels
{
	public class ProcessDataOctetOverviewViewModel : Screen, IDisposable
	{
		/// <summary>
		/// When set, sensor variables are kept only if their parent is a RecordItem with this
		/// condition value.
		/// </summary>
		private readonly Condition? _condition;
		private readonly List<DataViewerEntryViewModel> _processDataItemList;
		private readonly IEnumerable<ISensorVariable>? _processVariables;
		/// <summary>
		/// Size in bits; null yields no octets and no column subscriptions.
		/// </summary>
		private readonly int? _size;

		/// <summary>
		/// Flat list of columns from every octet; the same id can occur once per octet that its
		/// entry spans.
		/// </summary>
		private readonly List<SubIndexColumnViewModel> _subIndexItems = new List<SubIndexColumnViewModel>();

		public BindableCollection<ProcessDataOctetViewModel> OctetDataCollection { get; } =
			new BindableCollection<ProcessDataOctetViewModel>();

		public ProcessDataOctetOverviewViewModel(
			Condition? condition,
			int? size,
			List<DataViewerEntryViewModel> processDataItemList,
			IEnumerable<ISensorVariable>? processVariables)
		{
			_condition = condition;
			_size = size;
			_processDataItemList = processDataItemList;
			_processVariables = processVariables;
			HasSensor = processVariables is not null;
			GenerateChildren();
		}

		public event EventHandler<ValueChangedEventArgs<string>> SelectedIndexIdChanged;

		private ProcessDataOctetViewModel _selectedItem;
		public ProcessDataOctetViewModel SelectedItem
		{
			get => _selectedItem;
			set => Set(ref _selectedItem, value);
		}

		public bool HasSensor { get; }

		private string _selectedIndexId;
		public string SelectedIndexId
		{
			get => _selectedIndexId;
			set
			{
				if (value is null) return;

				if (!Set(ref _selectedIndexId, value)) return;

				if (!_silentUpdateSelectedIndexId)
				{
					SelectedIndexIdChanged?.Invoke(this, new ValueChangedEventArgs<string>(_selectedIndexId));
				}

				// Runs even in silent mode; the id must occur in some octet's row, as First throws
				// otherwise.
				SelectOctetViewModel(SelectedIndexId);
			}
		}

		public void Dispose()
		{
			foreach (var item in _subIndexItems)
			{
				item.HoverStateChanged -= Item_HoverStateChanged;
				item.SelectionStateChanged -= Item_SelectionStateChanged;
			}
		}

		private bool _silentUpdateSelectedIndexId;

		public void UpdateSelectedIndexIdSilent(string updatedValue)
		{
			_silentUpdateSelectedIndexId = true;

			SelectedIndexId = updatedValue;
			UpdateSelectedItems(SelectedIndexId);

			_silentUpdateSelectedIndexId = false;
		}

		private void SelectOctetViewModel(string selectedIndexId)
		{
			// Ordering by CurrentOctet picks the lowest octet: an entry spanning octets 1 and 2
			// selects octet 1, and all other octets are deselected.
			var octetItem =
				OctetDataCollection.OrderBy(x => x.CurrentOctet).First(x =>
					x.SubIndexRow.ColumnItems.Any(y => y.Id.Equals(selectedIndexId)));

			foreach (var item in OctetDataCollection)
			{
				item.IsSelected = item == octetItem;
			}
		}

		private void GenerateChildren()
		{
			if (_size is null) return;
			
			// Example: a size of 12 gives 12 / 8.0 = 1.5, rounded up to two octets, 0 and 1; a
			// size of 0 gives none.
			var octets = Math.Ceiling(_size.Value / 8.0);
			for (var i = 0; i < octets; i++)
			{
				var filteredItems = new List<DataViewerEntryViewModel>();

				foreach (var x in _processDataItemList)
				{
					// An entry joins each octet that any of its bit descriptions falls into.
					if (x.Octet.ElementBitDescriptions.Any(x => x.Octet == i))
					{
						filteredItems.Add(x);
					}
				}

				// This filter does not use i, so every octet receives the same variables: those
				// whose Id matches an entry in the full list.
				var filteredSensorItems = _processVariables?.Where(x => _processDataItemList.Any(y => y.Id.Equals(x.Id)));

				if (_condition is not null)
				{
					filteredSensorItems = filteredSensorItems?.Where(x => ParentFullFillsCondition(x.Item.ParentItem));
				}

				OctetDataCollection.Add(new ProcessDataOctetViewModel(i, _size.Value, filteredItems, filteredSensorItems));
			}

			SetupChildHoversAndSelections();
		}

		private void SetupChildHoversAndSelections()
		{
			foreach (var subIndexColumnViewModels in OctetDataCollection.Select(x => x.SubIndexRow).ToArray().Select(x => x.ColumnItems).ToArray())
			{
				_subIndexItems.AddRange(subIndexColumnViewModels);
			}

			foreach (var item in _subIndexItems)
			{
				item.HoverStateChanged += Item_HoverStateChanged;
				item.SelectionStateChanged += Item_SelectionStateChanged;
			}
		}

		private void Item_SelectionStateChanged(object? sender, ValueChangedEventArgs<bool> e)
		{
			if (sender is not SubIndexColumnViewModel changedViewModel) return;

			// Selects all columns sharing the id and deselects the rest; the loop below then
			// applies the reported state, so a deselection clears the matching columns too.
			UpdateSelectedItems(changedViewModel.Id);

			foreach (var item in _subIndexItems)
			{
				if (item.Id.Equals(changedViewModel.Id))
				{
					item.UpdateSelectionSilent(e.Value);
				}
				else
				{
					// Columns with other ids are always deselected, so at most one id stays
					// selected.
					item.UpdateSelectionSilent(false);
				}
			}

			// UpdateSelectedItems has already stored this id, so Set sees no change here and no
			// second event is raised.
			SelectedIndexId = changedViewModel.Id;
		}

		private void UpdateSelectedItems(string selectedId)
		{
			foreach (var item in _subIndexItems)
			{
				if (item.Id.Equals(selectedId))
				{
					item.UpdateSelectionSilent(true);
				}
				else
				{
					item.UpdateSelectionSilent(false);
				}
			}

			SelectedIndexId = selectedId;
		}

		private void Item_HoverStateChanged(object? sender, ValueChangedEventArgs<bool> e)
		{
			if (sender is not SubIndexColumnViewModel changedViewModel) return;

			foreach (var item in _subIndexItems)
			{
				if (item.Id.Equals(changedViewModel.Id))
				{
					item.UpdateHoverSilent(e.Value);
				}
			}
		}

		private bool ParentFullFillsCondition(IDataItem? parentItem)
		{
			// A null or non-record parent never matches; _condition is non-null because this is
			// only called when it is set.
			return parentItem is RecordItem recordItem && ((DataItemBase)recordItem).Condition.Value == _condition!.Value;
		}
	}
}
