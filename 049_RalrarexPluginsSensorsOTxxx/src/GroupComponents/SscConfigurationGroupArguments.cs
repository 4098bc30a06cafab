/*
 * Holds everything needed to build an SSC configuration group for a device model of type T. The
 * device model, parameter set and help-id set are fixed at construction. The teach callbacks and
 * button captions are set afterwards by whoever fills these arguments.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.SscConfiguration;
using System;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.Sensors.OTxxx.GroupComponents
{
    public class SscConfigurationGroupArguments<T> where T : IDeviceModel
    {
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
        /// The teach callbacks are settable and start as null. Nothing in this class checks that
        /// they have been assigned before use.
        /// </summary>
        public Func<Task> StaticTeachSp1Action { get; set; }
        public Func<Task> StaticTeachSp2Action { get; set; }
        public Func<Task> DynamicTeachSp1StartAction { get; set; }
        public Func<Task> DynamicTeachSp1StopAction { get; set; }
        public Func<Task> DynamicTeachSp2StartAction { get; set; }
        public Func<Task> DynamicTeachSp2StopAction { get; set; }
        public Func<Task> TeachSetPoint1Tp1Action { get; set; }
        public Func<Task> TeachSetPoint1Tp2Action { get; set; }
        public Func<Task> TeachSetPoint2Tp1Action { get; set; }
        public Func<Task> TeachSetPoint2Tp2Action { get; set; }
        /// <summary>
        /// These are plain caption strings for the static set-point buttons, with no default value.
        /// </summary>
        public string TextButtonSetPointStatic { get; set; }
        public string TextButtonSetPoint1Static { get; set; }
        public string TextButtonSetPoint2Static { get; set; }
    }
}
