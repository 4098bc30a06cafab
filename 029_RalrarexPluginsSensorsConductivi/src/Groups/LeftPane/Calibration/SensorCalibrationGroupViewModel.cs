/*
 * Builds the left-pane sensor calibration group for conductivity devices. The group attaches to
 * the calibration doc and fills itself with calibration controls taken from the device model. It
 * pairs a text box for the calibrated conductivity and temperature parameters with the command
 * buttons for each, then adds a button that resets all offsets.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.Commands;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Calibration;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.LeftPane.Calibration;

public class SensorCalibrationGroupViewModel : ConductivityGroupViewModelBase
{
    public SensorCalibrationGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = GroupTitles.SensorCalibration;
    }

    public override int SortingIndex => 0;

    /// <summary>
    /// Only the doc decides association; the item argument is ignored. Any document other than
    /// CalibrationDocViewModel, including null, gives false.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer? item, IDocViewModel? doc)
    {
        return doc is CalibrationDocViewModel;
    }

    /// <summary>
    /// Five components are added in a fixed order. Each parameter text box is added directly before
    /// the button for its matching calibrate command, and the reset button comes last.
    /// </summary>
    protected override void InitializeDeviceGroupComponents()
    {
        AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(
                DeviceModel.GetParameter<ICalibratedConductivityParameter>()
            )
        );

        AddComponent(
            new DeviceGroupButtonViewModel(
                DeviceModel.GetCommand<ICalibrateConductivityCommand>()
            )
        );

        AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(
                DeviceModel.GetParameter<ICalibratedTemperatureParameter>()
            )
        );

        AddComponent(
            new DeviceGroupButtonViewModel(
                DeviceModel.GetCommand<ICalibrateTemperatureCommand>()
            )
        );

        // The reset-all-offsets command gets a button with no parameter field before it.
        AddComponent(
            new DeviceGroupButtonViewModel(
                DeviceModel.GetCommand<IResetAllOffsetsCommand>()
            )
        );
    }
}
