/*
 * Supplies a display name and the list of device parameters to include in an export.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

public interface ICanExportParameters {
    string DisplayName { get; }
    List<IDeviceParameter> GetExportParameters();
}
