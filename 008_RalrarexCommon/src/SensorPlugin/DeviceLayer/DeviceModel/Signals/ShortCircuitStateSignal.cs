/*
 * State signal decorator whose builder binds it to "PI_ProcessDataIn_SubIndex1" with the title
 * "Short circuit".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc
{
    public class ShortCircuitStateSignal : StateSignalDecoratorBase, IShortCircuitStateSignal
    {
        public ShortCircuitStateSignal(StateSignal stateSignal) : base(stateSignal)
        {
        }

        /// <summary>
        /// A fresh builder is returned on each call; all runtime behaviour is inherited from
        /// StateSignalDecoratorBase.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new StateSignalBuilder<ShortCircuitStateSignal>()
                .WithId("PI_ProcessDataIn_SubIndex1")
                .WithTitle("Short circuit");
        }
    }
}
