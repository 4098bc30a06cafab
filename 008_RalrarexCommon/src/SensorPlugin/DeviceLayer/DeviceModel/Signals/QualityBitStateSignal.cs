/*
 * State signal decorator whose builder binds it to "PI_ProcessDataIn_SubIndex8" and sets the title
 * "Quality"; all behaviour comes from StateSignalDecoratorBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality
{
    public class QualityBitStateSignal : StateSignalDecoratorBase, IQualityBitStateSignal
    {
        public QualityBitStateSignal(StateSignal stateSignal) : base(stateSignal)
        {
        }

        /// <summary>
        /// A fresh builder is created on every call, so callers never share configuration.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new StateSignalBuilder<QualityBitStateSignal>()
                .WithId("PI_ProcessDataIn_SubIndex8")
                .WithTitle("Quality");
        }
    }
}
