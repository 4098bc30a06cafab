/*
 * Wraps a numeric signal as the actual-range signal, with no behaviour beyond the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using JetBrains.Annotations;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Plugins.Sensors.Conductivity.Signals
{
    public class ActualRangeSignal : NumericSignalDecoratorBase, IActualRangeSignal
    {
        public ActualRangeSignal([NotNull] NumericSignal numericSignal)
            : base(numericSignal)
        {

        }

        /// <summary>
        /// Unlike the output-current builders, this builder sets no factor or unit.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<ActualRangeSignal>();
        }

    }
}
