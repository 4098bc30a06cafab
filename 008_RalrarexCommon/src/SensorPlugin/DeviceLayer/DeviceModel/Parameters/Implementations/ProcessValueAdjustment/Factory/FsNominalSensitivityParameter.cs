/*
 * Wraps a FloatParameter as the factory nominal sensitivity, built from sub-index 2 of the
 * calibration settings variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Factory;


public class FsNominalSensitivityParameter(FloatParameter parameter)
        : FloatParameterDecoratorBase(parameter), IFsNominalSensitivityParameter
{
    /// <summary>
    /// No update interval is set, so whatever the builder defaults to applies, whereas the customer
    /// sensitivity asks for 1000 ms; sub-indices 1 to 4 of this variable are split across the
    /// factory parameters.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<FsNominalSensitivityParameter>
    {
        Id       = "V_FS_TransducerCalibrationSettings",
        SubIndex = 2,
        Title    = "Nominal sensitivity",
        Unit     = Unit.MilliVoltPerVolt
    };
}
