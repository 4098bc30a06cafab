/*
 * Maps the states of a source-selection parameter to signal descriptions. GetSignalPropertiesFor
 * returns the first description whose RequiredStateFlag equals the given flag, or null when none
 * does, so a duplicate flag is shadowed by the earlier entry. When the match is backed by a
 * descriptor of its own, the lookup continues there with that descriptor's parameter state, so
 * selections can be chained several levels deep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public class DeviceSignalDescriptor
    {
        private readonly IEnumerable<IDeviceSignalDescription> _deviceSignalDescriptions;

        public DeviceSignalDescriptor(DeviceModel.Parameters.BaseTypes.IParameterWithDeviceStates sourceSelectionParameter, IEnumerable<IDeviceSignalDescription> deviceSignalDescriptions)
        {
            SourceSelectionParameter = sourceSelectionParameter;
            // Kept as given and enumerated again on every lookup.
            _deviceSignalDescriptions = deviceSignalDescriptions;
        }

        public DeviceModel.Parameters.BaseTypes.IParameterWithDeviceStates SourceSelectionParameter { get; }

        public IDeviceSignalDescription GetSignalPropertiesFor(Enum stateFlag)
        {
            var description = _deviceSignalDescriptions.FirstOrDefault(d => d.RequiredStateFlag.Equals(stateFlag));
            // A description with a descriptor of its own hands on the one its source selects.
            return description is SignalDescriptionWithDescriptor nested
                ? nested.Descriptor.GetSignalPropertiesFor(nested.Descriptor.SourceSelectionParameter.ActualStateFlag)
                : description;
        }
    }
}
