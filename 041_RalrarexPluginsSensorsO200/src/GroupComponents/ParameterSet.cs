/*
 * Plain holder of references to switching signal channel parameters, SSC4 extras, miscellaneous
 * teach settings and one counter reset command. Every property is publicly settable and starts as
 * null, and the class has no logic or validation, so whoever fills it decides which members are
 * set.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;

namespace Ralrarex.Plugins.Sensors.O200.GroupComponents
{
    /// <summary>
    /// One instance groups one channel's parameters, marked SSC X, together with the shared extras.
    /// </summary>
    public class ParameterSet
    {
        //------------------------------------------------------------------------------
        // SSC X
        //------------------------------------------------------------------------------
        public ILongParameter SscXHysteresisParameter { get; set; }
        /// <summary>
        /// Typed as the concrete LongParameter rather than an interface, so only that class or a
        /// subclass can be assigned.
        /// </summary>
        public LongParameter SscXWidthParameter { get; set; }   
        public ISscReleaseDelayParameter SscXReleaseDelayParameter { get; set; }
        public ISscResponseDelayParameter SscXResponseDelayParameter { get; set; }
        public ISscPulseDurationParameter SscXPulseDurationParameter { get; set; }
        /// <summary>
        /// Also concrete LongParameter, unlike the interface-typed pulse duration above it.
        /// </summary>
        public LongParameter SscXPulseDurationModeParameter { get; set; }
        public ISscSwitchModeParameter SscXSwitchModeParameter { get; set; }
        /// <summary>
        /// Both set points share one interface type, so the type does not tell them apart; only the
        /// property name does.
        /// </summary>
        public ISscSetPointParameter SscXSetPoint1Parameter { get; set; }
        public ISscSetPointParameter SscXSetPoint2Parameter { get; set; }
        public ILongParameter SscXPolarityParameter { get; set; }
        /// <summary>
        /// The one command among the parameters, so it is sent rather than read or written as a
        /// value.
        /// </summary>
        public IDeviceCommand SscXCounterResetCommand { get; set; }


        //------------------------------------------------------------------------------
        // SSC 4+
        //------------------------------------------------------------------------------
        public IStateParameter Ssc4SourceSelectionParameter { get; set; }
        /// <summary>
        /// Belongs to the SSC 4+ block together with the state-typed source selection above.
        /// </summary>
        public ILongParameter Ssc4AutoResetModeParameter { get; set; }


        //------------------------------------------------------------------------------
        // Misc
        //------------------------------------------------------------------------------
        public IBackGroundToleranceParameter BackGroundToleranceParameter { get; set; }
        /// <summary>
        /// The teach offset and teach state are typed by their own interfaces, not by
        /// ILongParameter.
        /// </summary>
        public ITeachPointOffsetParameter TeachPointOffsetParameter { get; set; }
        public ITeachStateParameter TeachStateParameter { get; set; } 
    }
}
