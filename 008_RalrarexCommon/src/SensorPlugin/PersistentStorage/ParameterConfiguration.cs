using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;

namespace Ralrarex.Common.SensorPlugin.PersistentStorage
{
    /// <summary>
    /// The stored parameter sets of a sensor type, kept by the configuration service under the
    /// sensor's compatibility id, and the content of a parameter export file.
    /// </summary>
    [Guid("ACB833EE-05CE-4DF7-852D-1AC5D863138E")]
    public class ParameterConfiguration : IConfigurationObject
    {
        private List<ParameterSetup> _setups = new List<ParameterSetup>();

        /// <summary>
        /// Never null: a stored configuration without setups (the configuration service sets a
        /// missing value to its default) holds none.
        /// </summary>
        public List<ParameterSetup> Setups
        {
            get => _setups;
            set => _setups = value ?? new List<ParameterSetup>();
        }
    }
}
