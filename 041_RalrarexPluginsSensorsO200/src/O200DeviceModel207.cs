/*
 * Declares the feature set for sensor variant 207, a subclass of O200DeviceModelBase with two set
 * points titled as switch-off and switch-on points. Besides the forwarding constructor and the
 * additions list, it overrides AlternativeSetPoint1Text with a fixed label. Local teach has
 * neither the teach-key lock nor keyless mode enabled.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;
using Mdc = Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions.Mdc;

namespace Ralrarex.Plugins.Sensors.O200
{
    public sealed class O200DeviceModel207 : O200DeviceModelBase
    {
        /// <summary>
        /// Only forwards its four dependencies to the base.
        /// </summary>
        public O200DeviceModel207(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Returns the fixed text "Switch point", while the SetPoint1Addition below carries the
        /// title "Switch point off". Variant 209 returns the same text.
        /// </summary>
        public override string AlternativeSetPoint1Text
        {
            get { return "Switch point"; }
        }

        /// <summary>
        /// The list is rebuilt on each call. Set point 2 is present, yet
        /// TeachStateParameterAddition gets hasSetPoint2States: false, as in 209.
        /// ExtendedSignalProcessingAddition appears in 207 and 209 and in no other variant here.
        /// </summary>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Both set points share 5 to 50 in Unit.None, and attenuation runs 0 to 100. Teach is
            // labelled "Teach background" here, "Teach reflector" in 209.
            return new IDeviceModelAddition[]
            {
                new Mdc.AttenuationAddition(0, 100), new SetPoint1Addition(5, 50, false, Unit.None, "Switch point off", true),
                new SetPoint2Addition(5, 50, Unit.None, false, true, false, "Switch point on"),
                new Mdc.QualityAddition(32000), new LocalTeachModeAddition(teachKeyLock: false, teachKeyless: false),
                new QTeachTimeOutAddition(), new TransmitterSignalAddition(),
                new MeasurementModeAddition(eco: true, edge: false, smartThreshold: false, noisy: false),
                new ReflectorTeachAddition("Teach background"), new ExtendedSignalProcessingAddition(),
                new TeachStateParameterAddition(hasSetPoint2States: false), new DeviceAccessLockAddition()
            };
        }
    }
}
