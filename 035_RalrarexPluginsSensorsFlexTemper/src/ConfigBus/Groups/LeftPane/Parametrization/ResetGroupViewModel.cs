/*
 * Builds the device commands group, which appears only in parametrization documents. It shows one
 * button for each reset command the device model provides: factory reset and user calibration
 * reset. Buttons are added in that order, and a command the model lacks gets no button. If the
 * model has neither command, the group has no components.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Commands;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Docs;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Groups.LeftPane.Parametrization;

public class ResetGroupViewModel : DeviceGroupBaseViewModel<FlexTopConfigBusDeviceModel>
{
    public ResetGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName
    {
        get { return GroupTitles.DeviceCommands; }
    }

    public override int SortingIndex
    {
        // Value 6, one above the output group's 5.
        get { return 6; }
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is ParametrizationDocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // GetCommand is only called after HasCommand confirms the command exists, so devices
        // without factory reset simply show no button for it.
        if (DeviceModel.HasCommand<IFactoryResetCommand>())
        {
            AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IFactoryResetCommand>()));
        }

        // Checked on its own, so either button can appear without the other.
        if (DeviceModel.HasCommand<IUserCalibrationResetCommand>())
        {
            AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IUserCalibrationResetCommand>()));
        }
    }
}
