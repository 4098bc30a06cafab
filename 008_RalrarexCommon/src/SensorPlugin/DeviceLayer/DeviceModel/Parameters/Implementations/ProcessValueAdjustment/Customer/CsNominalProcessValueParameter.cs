/*
 * Wraps a LongParameter as the customer nominal process value and provides a builder that locates
 * it in the customer transducer settings.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;


public class CsNominalProcessValueParameter(LongParameter parameter)
        : LongParameterDecoratorBase(parameter), ICsNominalProcessValueParameter
{
    /// <summary>
    /// Sub-index 1 of V_FS_TransducerCustomSettings, in parts per thousand; sub-index 2 of the same
    /// variable holds the customer nominal sensitivity.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<CsNominalProcessValueParameter>
    {
        Id       = "V_FS_TransducerCustomSettings",
        SubIndex = 1,
        Title    = "Nominal process value",
        Unit     = Unit.PartsPerThousand
    };
}
