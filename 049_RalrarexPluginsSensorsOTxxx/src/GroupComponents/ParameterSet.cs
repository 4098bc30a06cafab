/*
 * Groups the parameter and command objects for one switching channel (hysteresis, delays, pulse
 * duration, switch mode, two set points, polarity and a counter reset) into one holder that other
 * code fills and reads. It also holds two extra SSC4 settings, background tolerance and the teach
 * settings. It has no constructor or logic, so each property stays null until a caller assigns it.
 * Nothing checks that the objects belong to the same device or channel.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;

namespace Ralrarex.Plugins.Sensors.OTxxx.GroupComponents
{
    public class ParameterSet
    {
        public ISscHysteresisAlignmentModeParameter SscXHysteresisParameter { get; set; }
        public ISscHysteresisWidthParameter SscXHysteresisWidthParameter { get; set; }
        public ISscReleaseDelayParameter SscXReleaseDelayParameter { get; set; }
        public ISscResponseDelayParameter SscXResponseDelayParameter { get; set; }
        public ISscPulseDurationParameter SscXPulseDurationParameter { get; set; }
        public ISscPulseDurationModeParameter SscXPulseDurationModeParameter { get; set; }
        public ISscSwitchModeParameter SscXSwitchModeParameter { get; set; }
        /// <summary>
        /// Both set points share ISscSetPointParameter, so only the property name tells set point 1
        /// from set point 2.
        /// </summary>
        public ISscSetPointParameter SscXSetPoint1Parameter { get; set; }
        public ISscSetPointParameter SscXSetPoint2Parameter { get; set; }
        /// <summary>
        /// Polarity is typed as a plain ILongParameter rather than an SSC-specific interface, as is
        /// the SSC4 auto-reset mode below.
        /// </summary>
        public ILongParameter SscXPolarityParameter { get; set; }
        /// <summary>
        /// This is the only member that is a device command rather than a parameter.
        /// </summary>
        public IDeviceCommand SscXCounterResetCommand { get; set; }

        public Ralrarex.Common.SensorPlugin.DeviceLayer.IStateParameter Ssc4SourceSelectionParameter { get; set; }
        public ILongParameter Ssc4AutoResetModeParameter { get; set; }

        public IBackGroundToleranceParameter BackGroundToleranceParameter { get; set; }

        public ITeachPointOffsetParameter TeachPointOffsetParameter { get; set; }
        public ITeachStateParameter TeachStateParameter { get; set; }
    }
}
