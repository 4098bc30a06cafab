using Ralrarex.Common;
using Ralrarex.Common.Devices;
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// Collects <see cref="ISignalContentSource"/> objects for given sensors.
    /// </summary>
    public interface ISignalSourcesProvider
    {
        /// <summary>
        /// The exact <see cref="ISensor"/> implementation the source works with.
        /// </summary>
        Type SensorType { get; }

        /// <summary>
        /// Collects all available signals of the sensor and stores them within the return object.
        /// </summary>
        /// <returns>Signal sources divided by categories.</returns>
        SignalSources GetSignalSources(ISensor sensor);
    }
}
