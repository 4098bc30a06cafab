/*
 * Stores user-given names in a DeviceNames configuration object. That object is fetched from the
 * configuration service on every call, so a rename is saved at once and every later GetName sees
 * it. Separately, an in-memory list holds name providers, and each provider is dropped when its
 * Disposed event fires. GetDeviceNames merges the names of the providers attached to the same
 * device instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;

namespace Ralrarex.Common.Services.Names
{
    /// <summary>
    /// Keeps the names the user gives devices in the configuration, by the device's unique id; a
    /// device without one goes by the name of its identity. Devices that name what is connected to
    /// them (e.g. an IO-Link master its ports) register as name providers while they exist.
    /// </summary>
    public class NameService : INameService
    {
        private readonly IConfigurationService _configurationService;
        private readonly List<IProvideDeviceNames> _nameProviders = new List<IProvideDeviceNames>();

        public NameService(IConfigurationService configurationService)
        {
            _configurationService = configurationService;
        }

        public event EventHandler<RenameEventArgs> RenameEvent;

        public void Rename(string id, string name)
        {
            var names = _configurationService.GetConfig<DeviceNames>();
            // The indexer adds a new entry or overwrites an existing one; a null id throws here.
            names.Names[id] = name;
            _configurationService.SetConfig(names);
            RenameEvent?.Invoke(this, new RenameEventArgs(id, name));
        }

        public void Rename(IDevice device, string name)
        {
            Rename(device.Identity.UniqueId, name);
        }

        public string GetName(string id, string defaultName = "")
        {
            // A null or unknown id returns defaultName. For example, GetName("x") with nothing
            // stored returns "".
            return id != null && _configurationService.GetConfig<DeviceNames>().Names.TryGetValue(id, out var name) ? name : defaultName;
        }

        public string GetName(IDevice device)
        {
            return GetName(device.Identity.UniqueId, device.Identity.Name);
        }

        public StringDictionary GetDeviceNames(IDevice device)
        {
            var names = new StringDictionary();
            lock (_nameProviders)
            {
                // Providers match by instance, not by equality. When several providers serve one
                // device, later-registered ones overwrite the same keys. StringDictionary keys are
                // case-insensitive, so keys that differ only in case collapse into one.
                foreach (var provider in _nameProviders.Where(p => ReferenceEquals(p.Device, device)))
                {
                    foreach (string key in provider.Names.Keys)
                    {
                        names[key] = provider.Names[key];
                    }
                }
            }

            return names;
        }

        public void RegisterDeviceNameProvider(IProvideDeviceNames device)
        {
            lock (_nameProviders)
            {
                _nameProviders.Add(device);
            }

            // Each registration adds its own removal handler. A provider registered twice sits in
            // the list twice, and each firing of Disposed removes one copy.
            device.Disposed += (sender, e) =>
            {
                lock (_nameProviders)
                {
                    _nameProviders.Remove(device);
                }
            };
        }

        [Guid("4F1C7B2E-8A93-4D56-B0E1-3C9D6A5F2E87")]
        public class DeviceNames : IConfigurationObject
        {
            public Dictionary<string, string> Names { get; set; } = new Dictionary<string, string>();
        }
    }
}
