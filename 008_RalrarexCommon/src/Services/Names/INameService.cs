/*
 * Name registry contract: it renames items and looks up their names either by string id or by
 * device, returns a device's names as a StringDictionary, accepts providers of device names, and
 * raises RenameEvent.
 */
using System;
using System.Collections.Specialized;
using Ralrarex.Common.Devices;

namespace Ralrarex.Common.Services.Names
{
    public interface INameService
    {
        event EventHandler<RenameEventArgs> RenameEvent;
        void Rename(string id, string name);
        void Rename(IDevice device, string name);
        string GetName(string id, string defaultName = "");
        string GetName(IDevice device);
        StringDictionary GetDeviceNames(IDevice device);
        void RegisterDeviceNameProvider(IProvideDeviceNames device);
    }
}
