/*
 * Wraps a FloatParameter as the customer nominal sensitivity, with a builder that addresses the
 * customer transducer settings variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;


public class CsNominalSensitivityParameter(FloatParameter parameter)
        : FloatParameterDecoratorBase(parameter), ICsNominalSensitivityParameter
{
    /// <summary>
    /// Uses sub-index 2 in mV/V and, unlike the factory sensitivity, sets a 1000 ms update interval
    /// so the value is refreshed about once per second.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<CsNominalSensitivityParameter>
    {
        Id               = "V_FS_TransducerCustomSettings",
        SubIndex         = 2,
        Title            = "Nominal sensitivity",
        Unit             = Unit.MilliVoltPerVolt,
        UpdateIntervalMs = 1000
    };
}
