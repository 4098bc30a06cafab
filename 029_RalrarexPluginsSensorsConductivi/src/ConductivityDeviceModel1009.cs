using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Conductivity.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;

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
  public class ConductivityDeviceModel1009 : AFIDeviceModelBase
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="sensor"></param>
    /// <param name="variableSyncManager"></param>
    /// <param name="deviceCommandFactory"></param>
    /// <param name="builderContainer"></param>
    public ConductivityDeviceModel1009(ISensor sensor, IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {

    }

    /// <inheritdoc />
    protected override void AttachParameters()
    {
      // The AFI base runs first, so these parameters follow the temperature source parameter.
      base.AttachParameters();
      AttachParameter<ConductivityOffsetParameter>();
      // The offset takes its unit from TemperatureUnitDescriptorParameter instead of a unit fixed
      // here.
      AttachParameter<TemperatureOffsetParameter>().WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();
      AttachParameter<InstallationFactorParameter>();
      AttachParameter<ResistanceValueParameter>();
      AttachParameter<ResistorRange1009Parameter>();
    }

    /// <inheritdoc />
    protected override void AttachCommands()
    {
      // Commands from the AFI base keep the one second delay, while the four resistor calibration
      // commands added here are attached without one.
      base.AttachCommands();
      AttachCommand<CalibrateResistor1Command>();
      AttachCommand<CalibrateResistor2Command>();
      AttachCommand<CalibrateResistor3Command>();
      AttachCommand<FinalizeCalibrateResistorCommand>();
    }
  }
}
