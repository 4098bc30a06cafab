using System.Collections.Generic;

namespace Ralrarex.Common.SensorPlugin.PersistentStorage
{
    /// <summary>
    /// One stored parameter set of a sensor: its slot index and the parameter values by variable.
    /// </summary>
    public class ParameterSetup
    {
        public ParameterSetup(int index, Dictionary<string, object> settings)
        {
            Index = index;
            Settings = settings;
        }

        public int Index { get; set; }

        public Dictionary<string, object> Settings { get; set; }
    }
}
