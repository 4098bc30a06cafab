using System.Collections.Generic;
using Ralrarex.Common.Configuration;

namespace Ralrarex.Common.SensorPlugin.PersistentStorage
{
    /// <summary>
    /// The stored parameter sets of a sensor type, kept by the configuration service under the
    /// sensor's compatibility id, and the content of a parameter export file.
    /// </summary>
    public class ParameterConfiguration : IConfigurationObject
    {
        public List<ParameterSetup> Setups { get; set; } = new List<ParameterSetup>();
    }
}
