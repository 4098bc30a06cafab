/*
 * Exposes one integer process-data output as a decorated numeric signal that also carries a
 * writable counterpart, and supplies a builder keyed by its process-data id.
 */
using Ralrarex.Common.MetaData;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;

public class AnalogUiNumericPdoSignal : PdoNumericSignalDecoratorBase<int>, IAnalogUiNumericPdoSignal
{
    /// <summary>
    /// Both the numeric view and the int writable signal go straight to the base decorator; the
    /// constructor adds no state or checks of its own.
    /// </summary>
    public AnalogUiNumericPdoSignal(Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.NumericSignal numericSignal,
        WritableSignal<int> writableSignal) : base(numericSignal, writableSignal)
    {
    }

    /// <summary>
    /// Each call makes a new builder typed to this class and int, and the id string is the only
    /// setting this class applies to it.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder() => new PdoNumericSignalBuilder<AnalogUiNumericPdoSignal, int>().WithId("PO_ProcessDataOut1_SubIndex1");
}
