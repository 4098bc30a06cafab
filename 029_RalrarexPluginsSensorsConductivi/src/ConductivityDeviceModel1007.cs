using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.Conductivity
{
  /// <summary>
  /// Contains the "model" for the DP conductivity sensor (part of the MVC structure of
  /// this plugin). It is a bridge between the pure "data" retrieved from
  /// the physical device, the Ralrarex.FAS application (UI), and anything that DIRECTLY
  /// works with that raw data - so this is the layer where calculations for
  /// processing the pure device data should be made so that the UI (/FAS) is made
  /// completely ignorant of the underlying device specifics as possible.
  /// </summary>
  public class ConductivityDeviceModel1007 : AFIDeviceModelBase
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="sensor"></param>
    /// <param name="variableSyncManager"></param>
    /// <param name="deviceCommandFactory"></param>
    /// <param name="builderContainer"></param>
    public ConductivityDeviceModel1007(ISensor sensor, IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {

    }
  }
}
