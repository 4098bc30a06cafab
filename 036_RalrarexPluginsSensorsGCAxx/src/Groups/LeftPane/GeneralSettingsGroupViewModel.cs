/*
 * Provides a left-pane settings group with a combo box listing every Parameter16Or32BitSelection
 * value, and writes the chosen value into the device model. InitializeDeviceGroupComponents builds
 * the combo box. Its selection handler is attached on activation and detached on deactivation, so
 * the device model is updated only while the group is active. IsGroupAssociatedWith limits the
 * group to the plugin's own document type, and to items that wrap a CanOpenDevice whose model is
 * GCAxxDeviceModel1Dim0523.
 */
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.GCAxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Slope;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using DocViewModelBase = Ralrarex.Plugins.Sensors.GCAxx.Docs.DocViewModelBase;

namespace Ralrarex.Plugins.Sensors.GCAxx.Groups.LeftPane
{
    public class GeneralSettingsGroupViewModel : DeviceGroupBaseViewModel<GCAxxDeviceModelBase>
    {
        /// <summary>
        /// Stays null until InitializeDeviceGroupComponents runs; both activation hooks check for
        /// null, so activating before that leaves no handler attached.
        /// </summary>
        private DeviceGroupTextAndComboBoxViewModel _parametrizationModeComboBoxVm;

        public GeneralSettingsGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.GeneralSettings;

        public override int SortingIndex => 1;

        /// <summary>
        /// Returns true only when both checks pass: the document is the GCAxx DocViewModelBase (the
        /// alias, not the shared visuals base), and the device model for the item's CanOpenDevice
        /// is GCAxxDeviceModel1Dim0523. A null item makes the pattern match fail and so yields
        /// false.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            if (!(doc is DocViewModelBase))
            {
                return false;
            }

            if (item?.ItemModel is CanOpenDevice canOpenDevice &&
                GetDeviceModelFor(canOpenDevice) is GCAxxDeviceModel1Dim0523)
            {
                return true;
            }

            return false;
        }

        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            await base.OnActivateAsync(cancellationToken);

            if (_parametrizationModeComboBoxVm != null)
            {
                _parametrizationModeComboBoxVm.SelectedItemChanged += ParametrizationModeComboBoxVm_SelectedItemChanged;
            }
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            // Unsubscribing here stops combo box changes from reaching DeviceModel while the group
            // is inactive.
            if (_parametrizationModeComboBoxVm != null)
            {
                _parametrizationModeComboBoxVm.SelectedItemChanged -= ParametrizationModeComboBoxVm_SelectedItemChanged;
            }

            await base.OnDeactivateAsync(close, cancellationToken);
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Builds one StateItem per enum value, in the order Enum.GetValues returns them, which
            // is sorted by underlying value.
            var stateItems = Enum.GetValues(typeof(Parameter16Or32BitSelection))
                .Cast<Parameter16Or32BitSelection>()
                .Select(bitMode => new StateItem(bitMode));

            // The first enum value becomes the initial selection of the combo box.
            _parametrizationModeComboBoxVm = AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(
                    "Parametrization mode",
                    stateItems,
                    stateItems.First()));
        }

        private void ParametrizationModeComboBoxVm_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            // Casts the selected item's Flag back to the enum, relying on each StateItem having
            // been built from a Parameter16Or32BitSelection value above.
            DeviceModel.Parameter16Or32BitSelection = (Parameter16Or32BitSelection)e.SelectedItem.Flag;
        }
    }
}
