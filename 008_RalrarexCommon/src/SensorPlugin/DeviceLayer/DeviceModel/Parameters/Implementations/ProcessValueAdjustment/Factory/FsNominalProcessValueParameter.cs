/*
 * Wraps a LongParameter as the factory nominal process value, mirroring the customer version but
 * reading V_FS_TransducerCalibrationSettings instead.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Factory;


public class FsNominalProcessValueParameter(LongParameter parameter)
        : LongParameterDecoratorBase(parameter), IFsNominalProcessValueParameter
{
    /// <summary>
    /// Same sub-index 1 and parts-per-thousand unit as the customer parameter, so the two differ
    /// only in which settings variable they address.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<FsNominalProcessValueParameter>
    {
        Id       = "V_FS_TransducerCalibrationSettings",
        SubIndex = 1,
        Title    = "Nominal process value",
        Unit     = Unit.PartsPerThousand
    };
}
