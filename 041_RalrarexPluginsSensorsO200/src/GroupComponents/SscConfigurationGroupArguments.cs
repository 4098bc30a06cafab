/*
 * Bundles what an SSC configuration group needs to build its components: a device model of type T
 * plus the parameter and help-id sets, all fixed at construction, along with optional teach
 * callbacks and button or switch-point texts that callers may set afterwards. Every optional
 * member starts as null until a caller assigns it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.SscConfiguration;
using System;

namespace Ralrarex.Plugins.Sensors.O200.GroupComponents
{
    public class SscConfigurationGroupArguments<T> where T : IDeviceModel
    {
        public SscConfigurationGroupArguments(T deviceModel, ParameterSet parameterSet, HelpIdSet helpIdSet)
        {
            DeviceModel = deviceModel;
            ParameterSet = parameterSet;
            HelpIdSet = helpIdSet;
        }

        /// <summary>
        /// Read-only after construction; the constructor stores its arguments as given, with no
        /// null checks.
        /// </summary>
        public T DeviceModel { get; }
        public ParameterSet ParameterSet { get; }
        public HelpIdSet HelpIdSet { get; }

        /// <summary>
        /// Callbacks are settable after construction and stay null unless assigned.
        /// </summary>
        public Action StaticTeachSp1Action { get; set; } = null;
        public Action StaticTeachSp2Action { get; set; } = null;

        public Action DynamicTeachStartAction { get; set; } = null;
        public Action DynamicTeachStopAction { get; set; } = null;
        public Action TeachReflectorAction { get; set; } = null;
        public Action TeachSetPoint1Tp1Action { get; set; } = null;
        public Action TeachSetPoint1Tp2Action { get; set; } = null;

        public string TextButtonSetPointStatic { get; set; } = null;
        public string TextButtonSetPoint1Static { get; set; } = null;
        public string TextButtonSetPoint2Static { get; set; } = null;

        public string AlternativeSwitchPoint1Text { get; set; } = null;
    }
}
