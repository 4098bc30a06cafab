using System.Collections.Generic;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    /// <summary>
    /// Collection of parameters addressed by index.
    /// </summary>
    public interface IParameterCollection
    {
        IEnumerable<IDeviceParameter> Parameters { get; }

        /// <summary>
        /// Returns a parameter with the specified index, or null if the collection doesn't manage a parameter of the specified type.
        /// </summary>
        /// <typeparam name="T">Specifies the type of returned parameter.</typeparam>
        /// <param name="index">Index in parameter collection, which should be returned.</param>
        /// <returns>The parameter with specified index.</returns>
        T GetParameter<T>(int index) where T : class, IDeviceParameter;
    }
}
