using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling
{
    /// <summary>
    /// Writes a changed value to the device at once and reads it back through the sync engine, so
    /// the parameter shows what the device took.
    /// </summary>
    public class InstantWriteParameterValueChangeHandler : IParameterValueChangeHandler
    {
        private readonly IVariableSyncEngine _syncEngine;

        public InstantWriteParameterValueChangeHandler(IVariableSyncEngine syncEngine)
        {
            _syncEngine = syncEngine;
        }

        public void HandleChangedValue(IDeviceParameter parameter, ISensorVariable variable)
        {
            variable.WriteToDevice();
            _syncEngine?.ForceUpdate(variable);
        }
    }
}
