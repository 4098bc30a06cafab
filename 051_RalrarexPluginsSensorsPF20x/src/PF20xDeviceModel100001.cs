/*
 * Concrete PF20x device model that keeps the base constructor unchanged and only extends parameter
 * attachment. It first attaches the shared parameters of PF20xDeviceModelBase, then adds the plain
 * pin function parameters for outputs 1 and 2.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2;
namespace Ralrarex.Plugins.Sensors.PF20x
{
    /// <summary>
    /// Device model for the PF20x sensor with the plain output pin function parameters.
    /// </summary>
    public sealed class PF20xDeviceModel100001 : PF20xDeviceModelBase
    {
        /// <summary>
        /// Instantiates a new <see cref="PF20xDeviceModel100001"/>.
        /// </summary>
        public PF20xDeviceModel100001(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override void AttachParameters()
        {
            // Keep this call. It attaches the temperature unit and flow volume factor parameters,
            // which the base signal setup looks up with GetParameter; without it those lookups
            // have nothing to find.
            base.AttachParameters();
            this.AttachParameter<Output1PinFunctionParameter>();
            this.AttachParameter<Output2PinFunctionParameter>();
        }
    }
}
