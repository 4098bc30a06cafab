/*
 * Loads the device model of a given sensor ahead of use.
 */
using Ralrarex.Common.Devices;

namespace Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

public interface ICanPreloadDeviceModel {
    void LoadDeviceModel(ISensor sensor);
}
