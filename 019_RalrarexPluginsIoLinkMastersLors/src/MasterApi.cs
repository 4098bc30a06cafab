/*
 * Adapts an Smi client into the IO-Link master API used by the host: one master with a single
 * port. The constructor reads the application firmware info over SMI and builds MasterInfo from
 * it, so it blocks on the device and throws if the device does not answer. CyclicTask and Dispose
 * are passed on to the one PortApi, while the Smi client itself is disposed by DeviceConnection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Lorsavo.Smi.SmiClientLibrary.Application;
using Ralrarex.Common.Devices;
using Ralrarex.Common.IoLink.Configuration;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo
{
    public class MasterApi : IIoLinkMasterApi
    {
        /// <summary>
        /// WPF pack URI pointing at this assembly's Resources folder; the master image is resolved
        /// relative to it.
        /// </summary>
        private static readonly string BaseResourcePath =
            $"pack://application:,,,/{Assembly.GetExecutingAssembly().GetName().Name};component/Resources/";

        private readonly Smi _api;
        private readonly PortApi _portApi;

        public MasterApi(Smi api, PortsConfiguration portsConfiguration)
        {
            _api = api;
            _portApi = new PortApi(_api, portsConfiguration);
            ConnectionInfo = new ConnectionInfo(ConnectionType.Usb, "");
            var appFwInfo = _api.SMI_AppFwInfo();

            const string masterName = "USB-C IO-Link Master";
            var swVersion = appFwInfo.Version;
            var serialNumber = BuildSerialNumber(appFwInfo);
            // Joins the master name and ConnectionInfo.IpAddress with an underscore.
            var pluginUniqueName = masterName + "_" + ConnectionInfo.IpAddress;

            MasterInfo = new MasterInfo(
                masterName,
                swVersion,
                serialNumber,
                pluginUniqueName,
                "IOLINKMASTERTYPE_LORSAVO_USB_C",
                BaseResourcePath + "UsbCMaster.png");
        }

        public IMasterInfo MasterInfo { get; }

        public IEnumerable<IPortApi> PortApis
        {
            get
            {
                // Exactly one port is exposed; every call yields the same PortApi instance.
                yield return _portApi;
            }
        }

        public ConnectionInfo ConnectionInfo { get; }

        public string PluginUniqueName => Plugin.StaticPluginUniqueName;

        public void CyclicTask()
        {
            _portApi.Update();
        }

        public void Dispose()
        {
            _portApi.Dispose();
        }

        private string BuildSerialNumber(SmiFwInfo appFwInfo)
        {
            // Writes each UniqueId element as eight uppercase hex digits, for example {0x1A, 0x2B}
            // gives "0000001A0000002B".
            if (appFwInfo.UniqueId != null && appFwInfo.UniqueId.Any())
            {
                var sb = new StringBuilder();
                foreach (var id in appFwInfo.UniqueId)
                {
                    sb.Append($"{id:X8}");
                }

                return sb.ToString();
            }

            // Without a unique ID, a new random GUID is used, so the serial number changes on
            // every connection.
            return Guid.NewGuid().ToString();
        }
    }
}
