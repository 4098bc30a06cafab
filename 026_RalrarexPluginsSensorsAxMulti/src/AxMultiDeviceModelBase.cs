/*
 * Sets up the shared AxMulti device model by overriding DeviceModelBase hooks to declare what the
 * device exposes. It attaches two reset commands, lower and upper process-value limits, an average
 * filter, device state, and a detailed status parameter polled every 1000 ms. Seven limit and
 * range flags depend on that status parameter, and a single IODD validator is attached. The title
 * helpers derive text from the unit of the attached device function parameter.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.ErrorActivation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Length;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.AxMulti;

/// <summary>
/// Abstract, so only subclasses such as the numbered models are instantiated; each of them calls
/// this constructor through its own.
/// </summary>
public abstract class AxMultiDeviceModelBase : DeviceModelBase
{
    /// <summary>
    /// Both bounds are the limits of a signed 16-bit value, stored as double so they can be
    /// compared with double values without casts.
    /// </summary>
    public const double PdiMinRange = short.MinValue; // -32768
    public const double PdiMaxRange = short.MaxValue; // 32767

    protected AxMultiDeviceModelBase(ISensor sensor,
                                     IVariableSyncManager variableSyncManager,
                                     IDeviceCommandFactory deviceCommandFactory,
                                     IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    public Unit GetMeasureUnit()
    {
        // Looks up the attached parameter by its IDeviceFunctionParameter interface and returns
        // its Unit, so the result follows whatever unit that parameter currently holds.
        return GetParameter<IDeviceFunctionParameter>().Unit;
    }

    public string GetMeasureMaxTitle()
    {
        // Lower-cases the unit's physical quantity name after a fixed prefix; for example, a
        // quantity named "Temperature" gives "Max. temperature".
        return $"Max. {GetMeasureUnit().GetPhysicalQuantity().ToLower()}";
    }

    public string GetMeasureMinTitle()
    {
        // Built the same way as the max title, so a quantity named "Temperature" gives "Min.
        // temperature".
        return $"Min. {GetMeasureUnit().GetPhysicalQuantity().ToLower()}";
    }

    /// <summary>
    /// Creates <see cref="ICommand"/>'s for the device
    /// </summary>
    protected override void AttachCommands()
    {
        // These two commands are attached before the base hook runs, so any commands the base adds
        // come after them.
        AttachCommand<FactoryResetCommand>();
        AttachCommand<DeviceResetCommand>();

        base.AttachCommands();
    }

    /// <summary>
    /// Creates <see cref="IParameter"/>'s and add them to the device
    /// </summary>
    protected override void AttachParameters()
    {
        // The lower limit is bound to the V_ParamLowerLimit variable and takes its unit from the
        // DeviceFunctionParameter type, so both limits share one unit source.
        AttachParameter<MinProcessValueParameter>()
            .WithVariableId("V_ParamLowerLimit")
            .WithSubIndex()
            .WithUnitProvidingParameter<DeviceFunctionParameter>();

        // Built like the lower limit but bound to V_ParamUpperLimit.
        AttachParameter<MaxProcessValueParameter>()
            .WithVariableId("V_ParamUpperLimit")
            .WithSubIndex()
            .WithUnitProvidingParameter<DeviceFunctionParameter>();

        // The explicit title replaces the parameter's own caption with one naming the filter as
        // length-based.
        AttachParameter<AverageFilterLengthParameter>()
            .WithVariableId("V_ParamFilterTime")
            .WithSubIndex()
            .WithTitle("Average filter (length)");

        AttachParameter<DeviceStateParameter>();

        // The descriptions pair three-byte status codes with a message and an action text, where
        // "-" gives no action; all six codes share their first two bytes and differ in the third.
        AttachParameter<DetailedDeviceStateParameter>()
            .WithUpdateIntervalMs(1000)
            .WithDetailedDeviceStatusDescriptions(
            [
                new DetailedDeviceStatusDescription(new byte[] { 0xE4, 0x18, 0x00 }, "Production data range contains invalid data", "-"),
                new DetailedDeviceStatusDescription(new byte[] { 0xE4, 0x18, 0x01 }, "Parameter data range contains invalid data", "-"),
                new DetailedDeviceStatusDescription(new byte[] { 0xE4, 0x18, 0x02 }, "Lower user-defined warning threshold", "-"),
                new DetailedDeviceStatusDescription(new byte[] { 0xE4, 0x18, 0x03 }, "Upper user-defined warning threshold", "-"),
                new DetailedDeviceStatusDescription(new byte[] { 0xE4, 0x18, 0x05 }, "Rated measuring range overflow", "Check sensor signal"),
                new DetailedDeviceStatusDescription(new byte[] { 0xE4, 0x18, 0x06 }, "Rated measuring range underflow", "Check sensor signal")
            ]);

        // This and the six flags after it each declare DetailedDeviceStateParameter as their
        // dependent parameter, and that parameter is attached above them.
        AttachParameter<LowerLimitUnderRunParameter>()
            .WithDependentParameter<DetailedDeviceStateParameter>();

        AttachParameter<UpperLimitOverRunParameter>()
            .WithDependentParameter<DetailedDeviceStateParameter>();

        AttachParameter<TemperatureOverRunParameter>()
            .WithDependentParameter<DetailedDeviceStateParameter>();

        AttachParameter<PrimarySupplyVoltageUnderRunParameter>()
            .WithDependentParameter<DetailedDeviceStateParameter>();

        AttachParameter<PrimarySupplyVoltageOverRunParameter>()
            .WithDependentParameter<DetailedDeviceStateParameter>();

        AttachParameter<NominalRangeUnderRunParameter>()
            .WithDependentParameter<DetailedDeviceStateParameter>();

        AttachParameter<NominalRangeOverRunParameter>()
            .WithDependentParameter<DetailedDeviceStateParameter>();
    }

    protected override void AttachValidators()
    {
        // This is the only validator attached, and unlike AttachCommands this override does not
        // call base.AttachValidators.
        AttachValidator(new IoddValidator(1, 0, 0));
    }
}
