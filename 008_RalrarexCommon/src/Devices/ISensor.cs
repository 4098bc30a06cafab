using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Signals;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// SensorDisposingEvent lets holders drop references before the sensor is gone.
    /// </summary>
    public interface ISensor : IDevice, IHaveCompatibilityId, INotifyPropertyChanged
    {
        event EventHandler SensorDisposingEvent;
        
        bool IsOperational { get; }
        /// <summary>
        /// Gets a value indicating whether the sensor is supplied with a description e.g. AbstractModbusSensor
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has a sensor description; otherwise, <c>false</c>.
        /// </value>
        bool HasDescription { get; }

        /// <summary>
        /// Gets the variables of the device.
        /// </summary>
        /// <value>The variables.</value>
        IEnumerable<ISensorVariable> Variables { get; }

        IEnumerable<ISignal> GetSignals();

        /// <summary>
        /// Variables can be looked up by string id or by numeric index, each with an optional
        /// subindex defaulting to 0.
        /// </summary>
        T GetVariable< T>(string variableId, int subIndex = 0) where T : ISensorVariable;
        T GetVariable< T>(int variableIndex, int subIndex = 0) where T : ISensorVariable;
    }
}
