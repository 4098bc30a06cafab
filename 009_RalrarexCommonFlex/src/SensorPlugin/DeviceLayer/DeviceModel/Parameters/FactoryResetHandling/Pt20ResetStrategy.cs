using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling
{
    /// <summary>
    /// Factory reset of the Pt20 devices: the sequence the Flex sensors share (updates held back,
    /// the model's reset command sent, a power cycle where the master supports one, every variable
    /// read again); the model's reset command carries what is particular to the device.
    /// </summary>
    public class Pt20ResetStrategy : CleverLevelResetStrategy
    {
        public Pt20ResetStrategy(IFlexSensor flexSensor, IVariableSyncEngine syncEngine, IDeviceModel deviceModel, int delayBeforePowerCycleMs)
            : base(flexSensor, syncEngine, deviceModel, delayBeforePowerCycleMs)
        {
        }
    }
}
