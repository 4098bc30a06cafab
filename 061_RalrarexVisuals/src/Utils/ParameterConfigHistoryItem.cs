/*
 * Configuration object pairing a sensor identifier with a file path.
 */
using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;

namespace Ralrarex.Visuals.Utils
{
    [Guid("0775C835-E910-4DDC-9681-68522ED0FB2C")]
    public class ParameterConfigHistoryItem : IConfigurationObject
    {
        /// <summary>
        /// Leaves both properties null, so they can be filled in one by one after construction.
        /// </summary>
        public ParameterConfigHistoryItem()
        {
        }

        public ParameterConfigHistoryItem(string sensorId, string path)
        {
            SensorId = sensorId;
            FilePath = path;
        }

        public string SensorId { get; set; }

        public string FilePath { get; set; }
    }
}
