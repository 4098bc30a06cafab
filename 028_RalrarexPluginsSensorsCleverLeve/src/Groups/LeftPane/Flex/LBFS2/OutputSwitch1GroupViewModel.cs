/*
 * Builds the switch 1 output settings group for a flex sensor whose device model is
 * CleverLevelFlexDeviceModel3014. IsGroupAssociatedWith decides whether the group belongs to an
 * item and document. InitializeComponents then adds a section only for each parameter the device
 * model reports having. SetupRelevantParameterCollection lists the three parameters the group
 * tracks. The overlay section depends on the output settings state at the moment components are
 * built: the Pnp state selects the PNP overlay parameter, and any other state selects the NPN one.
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
    public class OutputSwitch1GroupViewModel : ShowWhenAllReadGroupViewModelBase<CleverLevelDeviceModelBase>
    {
        public OutputSwitch1GroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => Ralrarex.Visuals.SensorPlugin.Groups.GroupTitles.OutputSettings1;

        /// <summary>
        /// This group has the same sorting index, 2, as the switch 2 output group, but the two are
        /// tied to different documents.
        /// </summary>
        public override int SortingIndex => 2;

        /// <summary>
        /// Three checks run in order, and the first failure returns false. The item must be a flex
        /// sensor, its device model must be the 3014 model, and the document must be the switch 1
        /// monitoring or parametrization view.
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

            return doc is Docs.Monitoring.SubDocs.Switch.SubDocs.Switch1MonitoringDocViewModel
                or Docs.Parametrization.SubDocs.Switch.SubDocs.Switch1ParametrizationDocViewModel;
        }

        protected override void InitializeComponents()
        {
            // Output settings are shown as text with value items, in a section built without a
            // title.
            if (DeviceModel.HasParameter<ISwitch1OutputSettingsParameter>())
            {
                var section = AddSection(new DeviceGroupEmptySectionViewModel());
                section.AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<ISwitch1OutputSettingsParameter>(), false, DisplayMode.ValueItems));
            }

            // Output function choices are rendered as radio buttons under an "Output function"
            // heading.
            if (DeviceModel.HasParameter<ISwitch1OutputFunctionParameter>())
            {
                var section = AddSection(new DeviceGroupSectionViewModel("Output function"));
                section.AddComponent(new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<ISwitch1OutputFunctionParameter>()));
            }

            // Overlay needs both parameters, because the output settings state decides which
            // overlay variant is shown.
            if (DeviceModel.HasParameter<ISwitch1OutputSettingsParameter>()
                && DeviceModel.HasParameter<ISwitch1OverlayFunctionParameter>())
            {
                // The state is read once, here, when components are built. For example, a device
                // in the Pnp state gets Switch1OverlayFunctionPnpParameter radio buttons, and a
                // device in any other state gets Switch1OverlayFunctionNpnParameter.
                if (DeviceModel.GetParameter<ISwitch1OutputSettingsParameter>().IsStateActive(SwitchOutputSettingsParameterBase.States.Pnp))
                {
                    var section = AddSection(new DeviceGroupSectionViewModel("Overlay function"));
                    section.AddComponent(new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<Switch1OverlayFunctionPnpParameter>()));
                }
                else
                {
                    var section = AddSection(new DeviceGroupSectionViewModel("Overlay function"));
                    section.AddComponent(new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<Switch1OverlayFunctionNpnParameter>()));
                }
            }
        }

        /// <summary>
        /// Collects the output settings, output function and overlay function parameters. Unlike
        /// InitializeComponents, this method fetches all three without first calling HasParameter.
        /// </summary>
        protected override void SetupRelevantParameterCollection()
        {
            var parameterList = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<ISwitch1OutputSettingsParameter>(),
                DeviceModel.GetParameter<ISwitch1OutputFunctionParameter>(),
                DeviceModel.GetParameter<ISwitch1OverlayFunctionParameter>()
            };

            // The list is stored in the inherited _parameterCollection field.
            _parameterCollection = new ParameterCollection(parameterList);
        }
    }
}
