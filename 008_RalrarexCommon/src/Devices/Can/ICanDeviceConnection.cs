namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// Connection to a CAN adapter; ConnectAsync hands back its ICanApi.
/// </summary>
public interface ICanDeviceConnection : IDeviceConnection
{
}
