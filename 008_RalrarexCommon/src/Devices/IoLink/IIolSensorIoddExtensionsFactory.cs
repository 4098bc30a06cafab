/*
 * Declares the contract for building a sensor's IODD view, and a default implementation that
 * passes every argument straight to the IoLinkSensorIoddExtensions constructor and adds nothing of
 * its own.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Builds the IODD view of a sensor from its IODD, its accessor and its signals.
    /// </summary>
    public interface IIolSensorIoddExtensionsFactory
    {
        /// <summary>
        /// The accessor reads and writes the sensor's data items, and the variable factory turns
        /// IODD items into variables; both are handed on unchanged.
        /// </summary>
        IIoLinkSensorIoddExtensions Create(Iodd iodd, IIdentity sensorIdentity, IDataItemAccessor dataItemAccessor, IEnumerable<ISignal> signals, ISensorVariableFactory sensorVariableFactory, INotifyingVariableChangeObserver variableChangeObserver);
    }

    /// <summary>
    /// Creates the IoLinkSensorIoddExtensions.
    /// </summary>
    public class IolSensorIoddExtensionsFactory : IIolSensorIoddExtensionsFactory
    {
        public IIoLinkSensorIoddExtensions Create(Iodd iodd, IIdentity sensorIdentity, IDataItemAccessor dataItemAccessor, IEnumerable<ISignal> signals, ISensorVariableFactory sensorVariableFactory, INotifyingVariableChangeObserver variableChangeObserver)
        {
            // Each call builds a new instance; nothing is cached or shared between calls.
            return new IoLinkSensorIoddExtensions(iodd, sensorIdentity, dataItemAccessor, signals, sensorVariableFactory, variableChangeObserver);
        }
    }
}
