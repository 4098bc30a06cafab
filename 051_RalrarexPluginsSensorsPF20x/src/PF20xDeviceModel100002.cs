/*
 * PF20x device model variant that differs from PF20xDeviceModel100001 only in parameter
 * attachment. It uses the extended pin function parameters for outputs 1 and 2 in place of the
 * plain ones, and adds a media parameter. The constructor and the shared signals, commands and
 * validator all come from PF20xDeviceModelBase.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Media;

namespace Ralrarex.Plugins.Sensors.PF20x
{
    /// <summary>
    /// Device model for the PF20x sensor with the extended output pin function parameters and the media parameter.
    /// </summary>
    public sealed class PF20xDeviceModel100002 : PF20xDeviceModelBase
    {
        /// <summary>
        /// Instantiates a new <see cref="PF20xDeviceModel100002"/>.
        /// </summary>
        public PF20xDeviceModel100002(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override void AttachParameters()
        {
            // Runs first so that the temperature unit and flow volume factor parameters exist,
            // since the inherited signal setup requests them through GetParameter.
            base.AttachParameters();
            this.AttachParameter<Output1PinFunctionExParameter>();
            this.AttachParameter<Output2PinFunctionExParameter>();
            // Only this variant attaches the media parameter; PF20xDeviceModel100001 does not.
            this.AttachParameter<MediaParameter>();
        }

    }
}
