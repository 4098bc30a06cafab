/*
 * Builds the analog output group for any document derived from InputOutputDocViewModelBase,
 * including the monitoring one. It adds two sections: corner 1 gathers the minimum process value
 * and minimum output value parameters, and corner 2 gathers the matching maximum parameters. Each
 * corner also gets a Teach input button bound to the matching teach command.
 */
using Ralrarex.Plugins.Sensors.O500.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.AnalogOutput;

namespace Ralrarex.Plugins.Sensors.O500.Groups.LeftPane.InputOutput
{
    public class AnalogOutputGroupViewModel : DeviceGroupBaseViewModel<O500DeviceModelBase>
    {
        public override string DisplayName => GroupTitles.AnalogOutput;

        public override int SortingIndex => 0;

        public AnalogOutputGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is InputOutputDocViewModelBase;
        }

        /// <summary>
        /// Unlike the signal processing group, nothing here checks HasParameter or HasCommand
        /// first. Every lookup runs unconditionally, and the group has no branch for a model that
        /// lacks one of these four parameters or two commands.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            //Corner 1 settings
            var corner1SettingsSection = AddSection(new DeviceGroupSectionViewModel("Corner 1 settings"));

            corner1SettingsSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogOutputMinProcessValueParameter>()));
            corner1SettingsSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogOutputMinValueLongParameter>()));
            // The button is bound to the minimum-distance teach command, matching the minimum
            // parameters of this corner.
            corner1SettingsSection.AddComponent(new DeviceGroupButtonViewModel("Teach input", DeviceModel.GetCommand<TeachAnalogOutputMinDistanceCommand>()));

            //Corner 2 settings
            var corner2SettingsSection = AddSection(new DeviceGroupSectionViewModel("Corner 2 settings"));

            corner2SettingsSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogOutputMaxProcessValueParameter>()));
            corner2SettingsSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogOutputMaxValueLongParameter>()));
            // Corner 2 uses the maximum-distance teach command, mirroring corner 1.
            corner2SettingsSection.AddComponent(new DeviceGroupButtonViewModel("Teach input", DeviceModel.GetCommand<TeachAnalogOutputMaxDistanceCommand>()));
        }
    }
}
