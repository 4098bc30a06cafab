/*
 * Encoder device model on top of DeviceModelBase that registers one position signal and five
 * parameter types from the CanOpen namespaces, none of them with a variable id.
 * EB360RDeviceModelBase overrides both attach methods, calls these versions first, and then adds
 * its own entries.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.EAMxxx;
public class EncoderDeviceModelBase : DeviceModelBase, IEAMxxxDeviceModelBase
{
    public EncoderDeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) :
        base(sensor, variableSyncManager, deviceCommandFactory, builderContainer) { }

    protected override void AttachSignals()
    {
        // Gets an id, the General number format and a display title. It is the only signal this
        // class attaches.
        AttachSignal<PositionValueSignal>()
            .WithId("6004_Position Value Encoder")
            .WithNumberFormat(NumberFormat.General)
            .WithTitle("Encoder position");
    }

    protected override void AttachParameters()
    {
        // None of these gets a variable id here. EB360RDeviceModelBase attaches the same types
        // again with ids after calling this.
        AttachParameter<PositionParameter>();
        AttachParameter<OperatingParametersParameter>();
        AttachParameter<ErrorRegisterParameter>();
        AttachParameter<PredefinedErrorFieldParameter>();
        AttachParameter<NumberOfErrorsParameter>();
    }
}
