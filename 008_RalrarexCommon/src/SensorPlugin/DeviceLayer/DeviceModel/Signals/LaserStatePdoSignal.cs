/*
 * Combines a StateSignal and a WritableSignal<bool> through PdoSignalBase<bool> to serve as the
 * laser on/off signal. A builder presets the title and Id.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo
{
    public class LaserStatePdoSignal : PdoSignalBase<bool>, ILaserStateSignal
    {
        /// <summary>
        /// Both parts go to the base unchanged; this constructor holds nothing itself.
        /// </summary>
        public LaserStatePdoSignal(StateSignal stateSignal, WritableSignal<bool> writableSignal) : base(
            stateSignal, writableSignal) { }

        public static IDeviceSignalBuilder GetBuilder()
        {            
            return new PdoSignalBuilder<LaserStatePdoSignal, bool>().WithTitle("Laser On/Off").WithId("PO_ProcessDataOut_SubIndex2");
        }
    }
}
