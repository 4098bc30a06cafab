/*
 * Creates the VCI server on first use by loading the 64-bit VCI .NET assembly from the plugin's
 * own folder and invoking its static Instance method through reflection. Once the server exists, a
 * background task watches its device list. Each time the list signals a change, the task raises
 * DeviceListChanged with a fresh snapshot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Ixxat.Vci4;

namespace Ralrarex.Plugins.Devices.Ixxat
{
    internal static class IxxatLoader
    {
        private static IVciServer _vciServer;

        /// <summary>
        /// The first access builds the server; a null result is not stored, so later accesses try
        /// again.
        /// </summary>
        public static IVciServer VciServer => _vciServer ?? (_vciServer = GetVciServer());

        public static EventHandler<DeviceListChangedEventArgs> DeviceListChanged;

        private static IVciServer GetVciServer()
        {
            var location = new FileInfo(typeof(IxxatLoader).Assembly.Location);
            if (location.DirectoryName != null)
            {
                var vciNetAssembly = Assembly.LoadFile(Path.Combine(location.DirectoryName, "vcinet.x64.dll"));
                // The resolve hook is attached only while the implementation type is looked up, so
                // its dependency loads from the same folder.
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
                var type = vciNetAssembly.GetType("Ixxat.Vci4.VciServerImpl");
                AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
                if (type != null)
                {
                    var methodInfo = type.GetMethod("Instance", BindingFlags.Static | BindingFlags.Public);
                    if (methodInfo != null)
                    {
                        var vciServer = (IVciServer)methodInfo.Invoke(null, null);
                        ObserveDeviceList(vciServer.DeviceManager.GetDeviceList());
                        return vciServer;
                    }
                }
            }

            // Null when the folder, the type or the Instance method cannot be found.
            return null;
        }

        private static void ObserveDeviceList(IVciDeviceList deviceList)
        {
            var observer = new System.Threading.AutoResetEvent(false);
            // The device list signals this event when it changes.
            deviceList.AssignEvent(observer);
            Task.Run(() =>
            {
                // The loop runs for the life of the process, and each signal produces one
                // snapshot.
                while (true)
                {
                    observer.WaitOne();
                    var newDeviceList = new List<IVciDevice>();
                    foreach (var item in deviceList)
                    {
                        if (!(item is IVciDevice device))
                        {
                            // Enumeration stops at the first item that is not an IVciDevice.
                            break;
                        }

                        newDeviceList.Add(device);
                    }

                    DeviceListChanged?.Invoke(deviceList, new DeviceListChangedEventArgs(newDeviceList));
                }
            });
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Returns the contract assembly next to the requesting assembly, whichever assembly
            // was asked for.
            return Assembly.LoadFile(args.RequestingAssembly.Location.Replace("vcinet.x64.dll", "Ixxat.vci4.contract.dll"));
        }
    }
}
