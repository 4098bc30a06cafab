/*
 * Declares the feature set for sensor variant 209, which mirrors 207 in its set point ranges and
 * titles, its fixed AlternativeSetPoint1Text and its local teach settings. It differs in three
 * ways: attenuation starts at -20 instead of 0, reflector teach is labelled "Teach reflector", and
 * DetectionModeAddition takes the place of MeasurementModeAddition.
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
    public sealed class O200DeviceModel209 : O200DeviceModelBase
    {
        /// <summary>
        /// Forwards its dependencies to the base and holds no state of its own.
        /// </summary>
        public O200DeviceModel209(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Returns the label "Switch point", shorter than set point 1's own title "Switch point
        /// off".
        /// </summary>
        public override string AlternativeSetPoint1Text
        {
            get { return "Switch point"; }
        }

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Builds a fresh array on each call. The negative lower attenuation bound is passed
            // straight to Mdc.AttenuationAddition.
            return new IDeviceModelAddition[]
            {
                new Mdc.AttenuationAddition(-20, 100), new SetPoint1Addition(5, 50, false, Unit.None, "Switch point off", true),
                new SetPoint2Addition(5, 50, Unit.None, false, true, false, "Switch point on"),
                new Mdc.QualityAddition(32000), new LocalTeachModeAddition(teachKeyLock: false, teachKeyless: false),
                new QTeachTimeOutAddition(), new TransmitterSignalAddition(),
                new ReflectorTeachAddition("Teach reflector"), new DetectionModeAddition(),
                new ExtendedSignalProcessingAddition(), new TeachStateParameterAddition(hasSetPoint2States: false),
                new DeviceAccessLockAddition()
            };
        }
    }
}
