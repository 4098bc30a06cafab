/*
 * Turns restriction of device access on or off with a flag.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

public interface IHaveDeviceAccessRestriction {
    void RestrictDeviceAccess(bool isRestricted);
}
