/*
 * Settable bag of the parameters and the counter reset command for an SscX configuration, plus the
 * Ssc4 source selection and auto reset mode. It uses state parameters for the modes and polarity,
 * long parameters for the hysteresis width and the two set points, and plain device parameters for
 * the delays and pulse duration. Nothing is assigned at construction, so each member stays null
 * until it is set.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.SscConfiguration
{
    public class ParameterSet
    {
        public IStateParameter SscXHysteresisAlignmentModeParameter { get; set; }

        public ILongParameter SscXHysteresisWidthParameter { get; set; }

        public IDeviceParameter SscXReleaseDelayParameter { get; set; }

        public IDeviceParameter SscXResponseDelayParameter { get; set; }

        public IDeviceParameter SscXPulseDurationParameter { get; set; }

        public IStateParameter SscXPulseDurationModeParameter { get; set; }

        public IStateParameter SscXSwitchModeParameter { get; set; }

        public ILongParameter SscXSetPoint1Parameter { get; set; }

        public ILongParameter SscXSetPoint2Parameter { get; set; }

        public IStateParameter SscXPolarityParameter { get; set; }

        public IDeviceCommand SscXCounterResetCommand { get; set; }

        public IStateParameter Ssc4SourceSelectionParameter { get; set; }

        public IStateParameter Ssc4AutoResetModeParameter { get; set; }
    }
}
