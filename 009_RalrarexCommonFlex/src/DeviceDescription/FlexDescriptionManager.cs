/*
 * Each public getter calls Load first. Under a lock, Load builds the description list from the
 * provider's files and the connection list from its JSON file, then the cached lists are returned.
 * GetDeviceDescription searches that same cache. HasLoaded looks only at _descriptions, which Load
 * assigns last, so it turns true only once both lists are in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Logging;

namespace Ralrarex.Common.Flex.DeviceDescription
{
    /// <summary>
    /// Loads the device descriptions and the connection list once, on first use. A description
    /// file that cannot be read is logged and left out, so the others stay available.
    /// </summary>
    public class FlexDescriptionManager : IFlexDescriptionManager
    {
        private static readonly ILogger Logger = Logger<FlexDescriptionManager>.Create();
        private readonly IFddFileProvider _fileProvider;
        private readonly IFddParser _parser;
        private readonly object _lock = new();
        /// <summary>
        /// Null until Load completes; setting it marks the whole load as done.
        /// </summary>
        private List<FlexDescription> _descriptions;
        private List<ConnectionDescription> _connections;

        public FlexDescriptionManager(IFddFileProvider fileProvider, IFddParser parser)
        {
            _fileProvider = fileProvider;
            _parser = parser;
        }

        public bool HasLoaded => _descriptions != null;

        public IEnumerable<ConnectionDescription> GetConnections()
        {
            Load();
            return _connections;
        }

        public IEnumerable<FlexDescription> GetDeviceDescriptions()
        {
            Load();
            return _descriptions;
        }

        /// <summary>
        /// Null for a device id no description has.
        /// </summary>
        public FlexDescription GetDeviceDescription(ushort deviceId)
        {
            // Files come in name order, so if two descriptions share a device id, the one from the
            // earlier file name wins.
            return GetDeviceDescriptions().FirstOrDefault(d => d.DeviceDescription.DeviceId == deviceId);
        }

        private void Load()
        {
            lock (_lock)
            {
                // A caller that waited on the lock while another thread loaded returns here
                // without reading the files again.
                if (HasLoaded)
                {
                    return;
                }

                var descriptions = new List<FlexDescription>();
                foreach (var file in _fileProvider.GetFddFiles())
                {
                    try
                    {
                        descriptions.Add(new FlexDescription(_parser.ParseFile(file)));
                    }
                    catch (Exception ex)
                    {
                        Logger.Warning(ex, $"Could not read device description {file.Name}.");
                    }
                }

                var connectionsFile = _fileProvider.GetDeviceConnections();
                // A missing file yields an empty list. A parse error here is not caught: it leaves
                // _descriptions null, so the next call loads everything again.
                _connections = connectionsFile.Exists
                    ? _parser.ParseConnections(connectionsFile).ToList()
                    : new List<ConnectionDescription>();
                _descriptions = descriptions;
            }
        }
    }
}
