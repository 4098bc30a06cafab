using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.SscConfiguration;
using System;

namespace Ralrarex.Plugins.Sensors.OTxxx.GroupComponents
{
    /// <summary>
    /// Bundles what a switching-point configuration panel needs: the device model, its parameter
    /// and help-id sets, and the teach callbacks and button captions.
    /// </summary>
    public class SscConfigurationGroupArguments<T> where T : IDeviceModel
    {
        /// <summary>
        /// Only the model and the two sets are fixed at construction; the actions and captions stay
        /// null until assigned.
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
        public Action StaticTeachSp1Action { get; set; }
        public Action StaticTeachSp2Action { get; set; }
        /// <summary>
        /// Dynamic teach runs as a start/stop pair for each switching point, unlike the single-call
        /// static teach actions.
        /// </summary>
        public Action DynamicTeachSp1StartAction { get; set; }
        public Action DynamicTeachSp1StopAction { get; set; }
        public Action DynamicTeachSp2StartAction { get; set; }
        public Action DynamicTeachSp2StopAction { get; set; }
        public Action TeachSetPoint1Tp1Action { get; set; }
        public Action TeachSetPoint1Tp2Action { get; set; }
        public Action TeachSetPoint2Tp1Action { get; set; }
        public Action TeachSetPoint2Tp2Action { get; set; }
        public string TextButtonSetPointStatic { get; set; }
        public string TextButtonSetPoint1Static { get; set; }
        public string TextButtonSetPoint2Static { get; set; }
    }
}
