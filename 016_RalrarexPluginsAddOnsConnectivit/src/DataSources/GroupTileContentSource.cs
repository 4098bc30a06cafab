/*
 * A tile content source that carries a sensor; Name and FullName are both set to the given name,
 * and the sensor is exposed through IHaveSensor.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    public class GroupTileContentSource : TileContentSourceBase, IHaveSensor
    {
        public GroupTileContentSource(string name, ISensor sensor, Type valueType)
        {
            Sensor = sensor;
            Name = name;
            FullName = name;
            ValueType = valueType;
        }

        public ISensor Sensor { get; }
    }
}
