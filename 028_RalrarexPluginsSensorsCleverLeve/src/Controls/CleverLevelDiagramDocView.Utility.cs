/*
 * Bundles the settable signal and parameter properties used for the two switch outputs: two state
 * signals, one numeric measurement signal, and a polarity and a settings long parameter for each
 * switch.
 */
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Caliburn.Micro;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs;
using System.Windows;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Flex.Devices;
using Stateless;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Controls
{
    /// <summary>
    /// Has no logic of its own; nothing here fills or checks the properties.
    /// </summary>
    public class DiagramDocParameterSet
    {
        /// <summary>
        /// Every property stays null until a caller assigns it, so readers must handle an unset
        /// value.
        /// </summary>
        public IStateSignal Switching1Signal { get; set; }
        public IStateSignal Switching2Signal { get; set; }

        public INumericSignal MeasurementSignal { get; set; }

        public ILongParameter Switch1OutputPolarityParameter { get; set; }
        public ILongParameter Switch2OutputPolarityParameter { get; set; }
        public ILongParameter Switch1OutputSettingsParameter { get; set; }
        public ILongParameter Switch2OutputSettingsParameter { get; set; }
    }
}
