/*
 * Exposes a serial number string for implementing types.
 */
namespace Ralrarex.Common.Devices;

public interface IHaveSerialNumber
{
    string SerialNumber { get; }
}
