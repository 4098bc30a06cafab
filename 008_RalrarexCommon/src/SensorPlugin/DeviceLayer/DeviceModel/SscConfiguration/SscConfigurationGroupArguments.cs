/*
 * Bundles a typed device model, a parameter set and a help id set with switch-point settings and
 * optional teach callbacks into one argument object. Only the first three are fixed by the
 * constructor; the rest are plain settable auto-properties with no validation or change
 * notification.
 */
using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.SscConfiguration
{
    /// <summary>
    /// The IDeviceModel constraint lets DeviceModel be read as its concrete type without a cast.
    /// </summary>
    public class SscConfigurationGroupArguments<T> where T : IDeviceModel
    {
        /// <summary>
        /// Arguments are stored as given with no null checks.
        /// </summary>
        public SscConfigurationGroupArguments(T deviceModel, ParameterSet parameterSet, HelpIdSet helpIdSet)
        {
            DeviceModel = deviceModel;
            ParameterSet = parameterSet;
            HelpIdSet = helpIdSet;
        }

        public T DeviceModel { get; }
               
        public ParameterSet ParameterSet { get; }
        
        public HelpIdSet HelpIdSet { get; }        
        
        /// <summary>
        /// Both default to 0.0, so unless set, the setpoint range collapses to the single value 0.
        /// </summary>
        public double SscXSetPointMin { get; set; }
        
        public double SscXSetPointMax { get; set; }

        /// <summary>
        /// Defaults to 1 rather than the float default of 0.
        /// </summary>
        public float ScalingFactor { get; set; } = 1;

        public float ScalingFactorHysteresisWidth { get; set; } = 1;

        public Utils.Unit SwitchPointsUnit { get; set; } = Utils.Unit.None;

        public string SscXSwitchPoint1Title { get; set; } = "Switch Point 1:";        
        
        public string SscXSwitchPoint2Title { get; set; } = "Switch Point 2:";

        /// <summary>
        /// Each teach action stays null until assigned, so a consumer must check before invoking.
        /// </summary>
        public Action StaticTeachSp1Action { get; set; }

        public Action StaticTeachSp2Action { get; set; }

        public Action DynamicTeachStartAction { get; set; }

        public Action DynamicTeachStopAction { get; set; }
        
        public Action TeachReflectorAction { get; set; }
    }
}
