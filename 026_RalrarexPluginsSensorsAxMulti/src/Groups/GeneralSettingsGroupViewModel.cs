/*
 * Builds the general settings group for the monitoring and parametrization documents. It has a
 * device function section with the function parameter in a combo box, plus a wire mode combo box
 * when the model has one. It also has a filter section with a notch filter combo box when present
 * and an average filter length text box, which every model must provide.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Wire;
using Ralrarex.Plugins.Sensors.AxMulti.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
namespace Ralrarex.Plugins.Sensors.AxMulti.Groups;

    public class GeneralSettingsGroupViewModel : DeviceGroupBaseViewModel<AxMultiDeviceModelBase> {
        private ILongParameter? _functionParameter;

        public GeneralSettingsGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) {
        }

        public override string DisplayName => GroupTitles.GeneralSettings;
        public override int SortingIndex => 0;

        /// <summary>
        /// The item is ignored; only the document type decides.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer? item, IDocViewModel? doc) {
            return doc is MonitoringDocViewModel or ParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents() {
            // Device function section
            DeviceGroupSectionViewModel functionSection =
                AddSection(new DeviceGroupSectionViewModel("Device function"));
            // Fetched without a presence check, so every model must define the function parameter.
            _functionParameter = DeviceModel.GetParameter<IDeviceFunctionParameter>();
            DeviceGroupComboBoxViewModel deviceFunctionComboBoxViewModel =
                new DeviceGroupComboBoxViewModel(_functionParameter);
            functionSection.AddComponent(deviceFunctionComboBoxViewModel);

            // The wire mode is optional, and the function section shrinks to the combo box when it
            // is missing.
            if (DeviceModel.HasParameter<IWireModeParameter>()) {
                functionSection.AddComponent(
                    new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IWireModeParameter>()));
            }

          
            // Filter section
            DeviceGroupSectionViewModel filterSection = AddSection(new DeviceGroupSectionViewModel("Filter"));

            // The filter section is added before this check, so it still exists when the notch
            // filter is absent.
            if (DeviceModel.HasParameter<INotchFilterParameter>()) {
                filterSection
                    .AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<
                        INotchFilterParameter>()));
            }

            // Always added, so the filter section is never empty.
            filterSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel
                    .GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.
                        Length.IAverageFilterLengthParameter>()));
        }
    }
