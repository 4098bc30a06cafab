/*
 * Shows a fixed list of process data entries as a table and keeps the selected row and its id in
 * step. Choosing a row sets SelectedIndexId, which raises SelectedIndexIdChanged.
 * UpdateSelectedIndexIdSilent applies an id from outside without raising that event, then selects
 * the matching row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels
{
	public class IoddProcessDataViewerOverViewTableViewModel : Screen
	{
		private readonly List<DataViewerEntryViewModel> _processDataItemList;

		public BindableCollection<DataViewerEntryViewModel> ProcessDataEntryObjects { get; } =
			new BindableCollection<DataViewerEntryViewModel>();

		public IoddProcessDataViewerOverViewTableViewModel(
			List<DataViewerEntryViewModel> processDataItemList,
			IEnumerable<ISensorVariable> processVariables)
		{
			_processDataItemList = processDataItemList;
			// Only records whether process variables were passed; the variables themselves are not
			// kept.
			HasSensor = processVariables is not null;
			GenerateChildren();
		}

		public event EventHandler<ValueChangedEventArgs<string>> SelectedIndexIdChanged;

		public bool HasSensor { get; }

		private DataViewerEntryViewModel _selectedItem;
		public DataViewerEntryViewModel SelectedItem
		{
			get => _selectedItem;
			set
			{
				// Null is ignored, so a lookup that finds no row leaves the previous selection in
				// place.
				if (value is null) return;

				// Set returns false when the value is unchanged, so no id update follows.
				if (!Set(ref _selectedItem, value)) return;

				SelectedIndexId = value.Id;
			}
		}

		private string _selectedIndexId;
		public string SelectedIndexId
		{
			get => _selectedIndexId;
			set
			{
				if (!Set(ref _selectedIndexId, value)) return;

				if (!_silentUpdateSelectedIndexId)
				{
					SelectedIndexIdChanged?.Invoke(this, new ValueChangedEventArgs<string>(_selectedIndexId));
				}
			
			}
		}

		private bool _silentUpdateSelectedIndexId;

		public void UpdateSelectedIndexIdSilent(string updatedValue)
		{
			_silentUpdateSelectedIndexId = true;

			SelectedIndexId = updatedValue;
			// Setting the row writes the same id again, which Set treats as unchanged, so no
			// further event follows.
			SelectedItem = ProcessDataEntryObjects.FirstOrDefault(x => x.Id.Equals(SelectedIndexId));

			_silentUpdateSelectedIndexId = false;
		}

		private void GenerateChildren()
		{
			ProcessDataEntryObjects.Clear();
			ProcessDataEntryObjects.AddRange(_processDataItemList);
		}
	}
}
