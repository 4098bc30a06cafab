/*
 * Shows the given set point choices as radio box items and mirrors the chosen item into
 * SelectedSetPoint. The constructor fills the items and selects the first choice before
 * subscribing, so the initial selection is set directly rather than through the change handler.
 * Dispose unsubscribes before disposing the radio box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.SetPointSelection
{
    public class SetPointSelectionViewModel : PropertyChangedBase, IDisposable
    {
        private SetPointType _selectedSetPoint;

        public RadioBoxViewModel RadioBoxVm { get; } = new RadioBoxViewModel();

        public SetPointSelectionViewModel(IEnumerable<SetPointType> setPoints)
        {
            foreach (var item in setPoints)
            {
                RadioBoxVm.Items.Add(new RadioBoxItem(item.GetDescription(), item));
            }
            // An empty sequence leaves the enum's default value as the selection. The sequence is
            // enumerated a second time here, after the loop above.
            SelectedSetPoint = setPoints.FirstOrDefault();
            RadioBoxVm.SelectItemById(SelectedSetPoint);

            RadioBoxVm.PropertyChanged += RadioBoxVm_PropertyChanged;
        }

        public SetPointType SelectedSetPoint
        {
            get => _selectedSetPoint;
            private set => Set(ref _selectedSetPoint, value);
        }

        public void Dispose()
        {
            RadioBoxVm.PropertyChanged -= RadioBoxVm_PropertyChanged;

            RadioBoxVm?.Dispose();
        }

        private void RadioBoxVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs on any property change of the radio box and reads the id of the selected item,
            // which holds the enum value passed to the constructor.
            SelectedSetPoint = (SetPointType) RadioBoxVm.SelectedItem.ItemId;
        }
    }
}
