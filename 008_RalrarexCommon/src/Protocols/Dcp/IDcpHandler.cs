/*
 * Profinet DCP discovery over SharpPcap capture devices. Search runs asynchronously on the
 * handler's own devices or on given ones, and SetIpAddress assigns IP, subnet mask and gateway to
 * the device with a given MAC address and returns a bool.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharpPcap;

namespace Ralrarex.Common.Protocols.Dcp;

public interface IDcpHandler : INotifyPropertyChanged
{
    bool HasCaptureDevices { get; }
    List<ICaptureDevice> CaptureDevices { get; }

    Task<IEnumerable<DcpResult>> Search();
    Task<IEnumerable<DcpResult>> Search(IEnumerable<ICaptureDevice> captureDevices);

    bool SetIpAddress(ICaptureDevice device, string macAddress, string ipAddress, string subNetMask, string gatewayAddress);
}
