/*
 * Wraps a FloatParameter as the factory transducer offset, stored at sub-index 3 of the
 * calibration settings variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Factory;


public class FsTransducerOffsetParameter(FloatParameter parameter)
        : FloatParameterDecoratorBase(parameter), IFsTransducerOffsetParameter
{
    /// <summary>
    /// Expressed in mV/V like the nominal sensitivity at sub-index 2, and with no update interval
    /// set, as for the other factory values.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<FsTransducerOffsetParameter>
    {
        Id       = "V_FS_TransducerCalibrationSettings",
        SubIndex = 3,
        Title    = "Offset",
        Unit     = Unit.MilliVoltPerVolt
    };
}
