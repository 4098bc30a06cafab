/*
 * Builds one Uxxx device model with a 15.0 to 530 distance range, shared with an
 * AnalogOutputAddition built with isCurrentType true. AttachParameters runs the base attachment
 * first. It then attaches DigitalInputModeParameter with three explicit state pairs, two of which
 * are crossed.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Digital;
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx
{
    public sealed class UxxxDeviceModel3021 : UxxxDeviceModelBase
    {
        /// <summary>
        /// Overload without a sensor, internal to the assembly.
        /// </summary>
        internal UxxxDeviceModel3021(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {}

        public UxxxDeviceModel3021(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {}

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // The upper bound is 530, not the 1500 used by the 3001, 3003, 3005, 3007 and 3009
            // models; the instance is shared with the analog output addition below.
            var distance = new DistanceAddition(from: 15.0, to: 530, extended: true);

            // Same layout as the 3001 list apart from the distance range; the analog output gets
            // the listed distance instance.
            return new IDeviceModelAddition[]
            {
                new QualityAddition(),
                new SonicConeAddition(),
                new BlueLedAddition(),
                new TeachAddition(),
                new TeachFlagSp12Addition(),
                new TemperatureSettingsAddition(),
                distance,
                new AnalogOutputAddition(distance, isCurrentType : true)
            };
        }

        /// <summary>
        /// Adds the digital input mode parameter after the base parameters.
        /// </summary>
        protected override void AttachParameters()
        {
            // Runs first, so the base parameters are in place before the input mode is attached.
            base.AttachParameters();

            // DeviceBlindOff and DeviceBlindCloseMeasureOff are crossed, each value mapping to the
            // other state. DeviceBlindCloseMeasureOn maps to itself. Reordering the pairs changes
            // which device value selects which mode.
            var digitalInputModeParameter = new[]
            {
                new DeviceState((long)DigitalInputModeParameter.States.DeviceBlindOff, DigitalInputModeParameter.States.DeviceBlindCloseMeasureOff),
                new DeviceState((long)DigitalInputModeParameter.States.DeviceBlindCloseMeasureOff, DigitalInputModeParameter.States.DeviceBlindOff),
                new DeviceState((long)DigitalInputModeParameter.States.DeviceBlindCloseMeasureOn, DigitalInputModeParameter.States.DeviceBlindCloseMeasureOn)
            };

            // WithOverwritingStates applies these three pairs to the digital input mode parameter.
            AttachParameter<DigitalInputModeParameter>()
                .WithOverwritingStates(digitalInputModeParameter);
        }
    }
}
