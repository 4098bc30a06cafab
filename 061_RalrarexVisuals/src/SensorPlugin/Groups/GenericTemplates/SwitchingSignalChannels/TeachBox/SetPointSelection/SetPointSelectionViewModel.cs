/*
 * Shows a list of set points as radio-box items and mirrors the chosen item into SelectedSetPoint,
 * which notifies the view of changes. The first set point is selected up front; later choices
 * arrive through the radio box's PropertyChanged event until Dispose detaches it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.SetPointSelection
{
    public class SetPointSelectionViewModel : PropertyChangedBase, IDisposable
    {
        public RadioBoxViewModel RadioBoxVm { get; } = new RadioBoxViewModel();

        public SetPointSelectionViewModel(IEnumerable<SetPointType> setPoints)
        {
            foreach (var setPointType in setPoints)
            {
                RadioBoxVm.Items.Add(new RadioBoxItem(setPointType.GetDescription(), setPointType));
            }

            // An empty sequence selects the type's default value.
            SelectedSetPoint = setPoints.FirstOrDefault();
            RadioBoxVm.SelectItemById(SelectedSetPoint);
            // Subscribed after the initial selection, so that one bypasses the handler.
            RadioBoxVm.PropertyChanged += RadioBoxVm_PropertyChanged;
        }

        private SetPointType _selectedSetPoint;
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
            // Runs on any radio-box property change; Set only notifies when the value actually
            // differs.
            SelectedSetPoint = (SetPointType) RadioBoxVm.SelectedItem.ItemId;
        }
    }
}
