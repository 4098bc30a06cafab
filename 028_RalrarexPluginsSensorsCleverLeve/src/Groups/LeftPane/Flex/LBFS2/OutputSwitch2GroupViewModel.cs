/*
 * Builds the switch 2 output settings group for a flex sensor whose device model is
 * CleverLevelFlexDeviceModel3014. The group is shown with the switch 2 monitoring and
 * parametrization documents. Sections are added only for parameters the device model has. The
 * switch 2 overlay variant, PNP or NPN, is chosen from the output settings state when components
 * are built. The relevant parameter collection holds the output settings parameter plus the switch
 * 2 output function and overlay function parameters.
 */
using System.Collections.Generic;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.LeftPane.Flex.LBFS2
{
    public class OutputSwitch2GroupViewModel : ShowWhenAllReadGroupViewModelBase<CleverLevelDeviceModelBase>
    {
        public OutputSwitch2GroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => Ralrarex.Visuals.SensorPlugin.Groups.GroupTitles.OutputSettings2;

        /// <summary>
        /// Shares sorting index 2 with the switch 1 output group; each is tied to its own switch
        /// documents.
        /// </summary>
        public override int SortingIndex => 2;

        /// <summary>
        /// Returns true only when the item is a flex sensor, its device model is the 3014 model,
        /// and the document is one of the two switch 2 views. Each earlier check returns false as
        /// soon as it fails.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            if (item.ItemModel is not IFlexSensor flexSensor)
            {
                return false;
            }

            if (DeviceModelManager.GetDeviceModelFor(flexSensor) is not CleverLevelFlexDeviceModel3014)
            {
                return false;
            }

            return doc is Docs.Monitoring.SubDocs.Switch.SubDocs.Switch2MonitoringDocViewModel
                or Docs.Parametrization.SubDocs.Switch.SubDocs.Switch2ParametrizationDocViewModel;
        }

        protected override void InitializeComponents()
        {
            // Output settings are read through ISwitch1OutputSettingsParameter, the same interface
            // the switch 1 output group uses. The value is displayed as text with value items in a
            // section that has no title.
            if (DeviceModel.HasParameter<ISwitch1OutputSettingsParameter>())
            {
                var section = AddSection(new DeviceGroupEmptySectionViewModel());
                section.AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<ISwitch1OutputSettingsParameter>(), false, DisplayMode.ValueItems));
            }

            // Switch 2 output function choices are rendered as radio buttons.
            if (DeviceModel.HasParameter<ISwitch2OutputFunctionParameter>())
            {
                var section = AddSection(new DeviceGroupSectionViewModel("Output function"));
                section.AddComponent(new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<ISwitch2OutputFunctionParameter>()));
            }

            // The overlay section appears only when both the output settings and the switch 2
            // overlay parameter exist.
            if (DeviceModel.HasParameter<ISwitch1OutputSettingsParameter>()
                && DeviceModel.HasParameter<ISwitch2OverlayFunctionParameter>())
            {
                // The Pnp state picks Switch2OverlayFunctionPnpParameter, and every other state
                // picks the NPN variant. The choice is fixed when this method runs.
                if (DeviceModel.GetParameter<ISwitch1OutputSettingsParameter>().IsStateActive(SwitchOutputSettingsParameterBase.States.Pnp))
                {
                    var section = AddSection(new DeviceGroupSectionViewModel("Overlay function"));
                    section.AddComponent(new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<Switch2OverlayFunctionPnpParameter>()));
                }
                else
                {
                    var section = AddSection(new DeviceGroupSectionViewModel("Overlay function"));
                    section.AddComponent(new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<Switch2OverlayFunctionNpnParameter>()));
                }
            }
        }

        /// <summary>
        /// Lists the three parameters the group tracks, fetched without HasParameter checks, and
        /// stores them in the inherited _parameterCollection.
        /// </summary>
        protected override void SetupRelevantParameterCollection()
        {
            var parameterList = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<ISwitch1OutputSettingsParameter>(),
                DeviceModel.GetParameter<ISwitch2OutputFunctionParameter>(),
                DeviceModel.GetParameter<ISwitch2OverlayFunctionParameter>()
            };

            _parameterCollection = new ParameterCollection(parameterList);
        }
    }
}
