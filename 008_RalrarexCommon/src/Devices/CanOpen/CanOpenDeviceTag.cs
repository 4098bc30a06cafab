/*
 * Tags a CANopen device with one of two kinds: OneDim 0 or TwoDim 1.
 */
namespace Ralrarex.Common.Devices.CanOpen;

public enum CanOpenDeviceTag
{
    OneDim = 0,
    TwoDim = 1
}
