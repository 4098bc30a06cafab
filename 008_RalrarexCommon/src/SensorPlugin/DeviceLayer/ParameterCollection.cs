/*
 * Wraps a sequence of device parameters and fetches one by position, filtered by type.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.SscConfiguration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection
{
    public class ParameterCollection : IParameterCollection
    {
        public ParameterCollection(IEnumerable<IDeviceParameter> parameters)
        {
            Parameters = parameters;
        }

        public IEnumerable<IDeviceParameter> Parameters { get; }

        public T GetParameter<T>(int index) where T : class, IDeviceParameter
        {
            // An index outside the sequence makes ElementAt throw ArgumentOutOfRangeException,
            // while a parameter of another type yields null from the as cast.
            return Parameters.ElementAt(index) as T;
        }
    }
}
