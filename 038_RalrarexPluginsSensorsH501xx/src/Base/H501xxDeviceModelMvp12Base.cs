/*
 * Extends the shared H501xx device model with sixteen hub port process-data signals and fifty-six
 * per-port parameters, added through the overridden AttachSignals and AttachParameters. Each
 * override calls the base first and then attaches its own types, so the inherited set is kept and
 * extended rather than replaced. Each signal and parameter is chosen only by its generic type
 * argument, so the order of lines is the order of attachment. The constructor does nothing beyond
 * forwarding its dependencies.
 */
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Channel;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis;

namespace Ralrarex.Plugins.Sensors.H501xx.Base
{
    /// <summary>
    /// Adds hub port signals and per-port parameters on top of H501xxDeviceModelBase, unlike
    /// H501xxDeviceModelMvp8Base, which attaches nothing of its own.
    /// </summary>
    public class H501xxDeviceModelMvp12Base : H501xxDeviceModelBase
    {
        /// <summary>
        /// Passes all four dependencies to the base unchanged; this subclass declares no fields, so
        /// all model state lives in the base.
        /// </summary>
        public H501xxDeviceModelMvp12Base(Common.Devices.ISensor sensor, Common.Devices.IoLink.IVariableSyncManager variableSyncManager, Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.IDeviceCommandFactory deviceCommandFactory, Common.SensorPlugin.DeviceLayer.DeviceModel.Containers.IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {

        }

        public override string HubTitle { get; }

        /// <summary>
        /// Extends the base signal set: the base call runs first, then sixteen signals are
        /// attached, one input and one output for each of ports 0 through 7.
        /// </summary>
        protected override void AttachSignals()
        {
            // Must stay first so the inherited signals are attached before these; removing it
            // would skip whatever the base attaches for this model.
            base.AttachSignals();

            // Input signals for ports 0–7, attached in port order; adding a port means adding
            // another signal type and another line here.
            AttachSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input.InputPort0P2Signal>();
            AttachSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input.InputPort1P2Signal>();
            AttachSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input.InputPort2P2Signal>();
            AttachSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input.InputPort3P2Signal>();
            AttachSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input.InputPort4P2Signal>();
            AttachSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input.InputPort5P2Signal>();
            AttachSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input.InputPort6P2Signal>();
            AttachSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input.InputPort7P2Signal>();

            // Matching output signals for the same eight ports, attached only after all inputs.
            AttachSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Output.OutputPort0P2Signal>();
            AttachSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Output.OutputPort1P2Signal>();
            AttachSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Output.OutputPort2P2Signal>();
            AttachSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Output.OutputPort3P2Signal>();
            AttachSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Output.OutputPort4P2Signal>();
            AttachSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Output.OutputPort5P2Signal>();
            AttachSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Output.OutputPort6P2Signal>();
            AttachSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Output.OutputPort7P2Signal>();
        }

        /// <summary>
        /// Keeps the base parameters, then attaches 56 more: seven groups of eight, each group
        /// using the same suffixes 2, 4, 6 up to 16.
        /// </summary>
        protected override void AttachParameters()
        {
            // Runs first so the inherited parameters are attached before the per-port ones below.
            base.AttachParameters();

            // Suffixes step by two, so only even-numbered classes of each family are attached
            // here; eight entries per group equals the eight ports given signals above.
            AttachParameter<DioChannelConfigurationParameter2>();
            AttachParameter<DioChannelConfigurationParameter4>();
            AttachParameter<DioChannelConfigurationParameter6>();
            AttachParameter<DioChannelConfigurationParameter8>();
            AttachParameter<DioChannelConfigurationParameter10>();
            AttachParameter<DioChannelConfigurationParameter12>();
            AttachParameter<DioChannelConfigurationParameter14>();
            AttachParameter<DioChannelConfigurationParameter16>();

            AttachParameter<InputSignalExtensionParameter2>();
            AttachParameter<InputSignalExtensionParameter4>();
            AttachParameter<InputSignalExtensionParameter6>();
            AttachParameter<InputSignalExtensionParameter8>();
            AttachParameter<InputSignalExtensionParameter10>();
            AttachParameter<InputSignalExtensionParameter12>();
            AttachParameter<InputSignalExtensionParameter14>();
            AttachParameter<InputSignalExtensionParameter16>();

            AttachParameter<InputDebounceFilterParameter2>();
            AttachParameter<InputDebounceFilterParameter4>();
            AttachParameter<InputDebounceFilterParameter6>();
            AttachParameter<InputDebounceFilterParameter8>();
            AttachParameter<InputDebounceFilterParameter10>();
            AttachParameter<InputDebounceFilterParameter12>();
            AttachParameter<InputDebounceFilterParameter14>();
            AttachParameter<InputDebounceFilterParameter16>();

            AttachParameter<InvertInputLogicParameter2>();
            AttachParameter<InvertInputLogicParameter4>();
            AttachParameter<InvertInputLogicParameter6>();
            AttachParameter<InvertInputLogicParameter8>();
            AttachParameter<InvertInputLogicParameter10>();
            AttachParameter<InvertInputLogicParameter12>();
            AttachParameter<InvertInputLogicParameter14>();
            AttachParameter<InvertInputLogicParameter16>();

            // Output-side groups follow the input-side ones; the suffix order is the same in every
            // group, so suffix N lines up across all seven families.
            AttachParameter<OutputFailsafeBehaviorParameter2>();
            AttachParameter<OutputFailsafeBehaviorParameter4>();
            AttachParameter<OutputFailsafeBehaviorParameter6>();
            AttachParameter<OutputFailsafeBehaviorParameter8>();
            AttachParameter<OutputFailsafeBehaviorParameter10>();
            AttachParameter<OutputFailsafeBehaviorParameter12>();
            AttachParameter<OutputFailsafeBehaviorParameter14>();
            AttachParameter<OutputFailsafeBehaviorParameter16>();

            AttachParameter<OutputRecoveryBehaviorParameter2>();
            AttachParameter<OutputRecoveryBehaviorParameter4>();
            AttachParameter<OutputRecoveryBehaviorParameter6>();
            AttachParameter<OutputRecoveryBehaviorParameter8>();
            AttachParameter<OutputRecoveryBehaviorParameter10>();
            AttachParameter<OutputRecoveryBehaviorParameter12>();
            AttachParameter<OutputRecoveryBehaviorParameter14>();
            AttachParameter<OutputRecoveryBehaviorParameter16>();

            // Last group; any new per-port parameter family would follow the same eight-suffix
            // pattern.
            AttachParameter<ShortCircuitDetectionParameter2>();
            AttachParameter<ShortCircuitDetectionParameter4>();
            AttachParameter<ShortCircuitDetectionParameter6>();
            AttachParameter<ShortCircuitDetectionParameter8>();
            AttachParameter<ShortCircuitDetectionParameter10>();
            AttachParameter<ShortCircuitDetectionParameter12>();
            AttachParameter<ShortCircuitDetectionParameter14>();
            AttachParameter<ShortCircuitDetectionParameter16>();
        }
    }
}
