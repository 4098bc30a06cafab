using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    /// <summary>
    /// Maps states of a source selection parameter to signal descriptions.
    /// </summary>
    public class DeviceSignalDescriptor
    {
        private readonly IEnumerable<IDeviceSignalDescription> _deviceSignalDescriptions;

        public DeviceSignalDescriptor(DeviceModel.Parameters.BaseTypes.IParameterWithDeviceStates sourceSelectionParameter, IEnumerable<IDeviceSignalDescription> deviceSignalDescriptions)
        {
            SourceSelectionParameter = sourceSelectionParameter;
            _deviceSignalDescriptions = deviceSignalDescriptions;
        }

        public DeviceModel.Parameters.BaseTypes.IParameterWithDeviceStates SourceSelectionParameter { get; }

        public IDeviceSignalDescription GetSignalPropertiesFor(Enum stateFlag)
        {
            // Returns null when no description has the given flag, and the first one when several
            // share it.
            return _deviceSignalDescriptions.FirstOrDefault(description => description.RequiredStateFlag.Equals(stateFlag));
        }
    }
}
