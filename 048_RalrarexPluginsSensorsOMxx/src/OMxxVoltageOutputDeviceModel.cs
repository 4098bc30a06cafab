/*
 * Concrete OMxx variant that keeps all signals, commands and settings of the shared base model. It
 * adds one parameter that selects the device's output type.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.OMxx
{
    public sealed class OMxxVoltageOutputDeviceModel : OMxxDeviceModelBase
    {
        internal OMxxVoltageOutputDeviceModel(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        public OMxxVoltageOutputDeviceModel(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// The base parameters are registered first, then OutputTypeParameter, with raw 0 as the
        /// 0–10 V state and 1 as the 4–20 mA state. It uses WithState for each value rather than
        /// the WithOverwritingStates call used throughout the base.
        /// </summary>
        protected override void AttachParameters()
        {
            base.AttachParameters();

            AttachParameter<OutputTypeParameter>()
                .WithState(0, OutputTypeParameter.States.Analog0To10V)
                .WithState(1, OutputTypeParameter.States.Analog4To20mA);
        }
    }
}
