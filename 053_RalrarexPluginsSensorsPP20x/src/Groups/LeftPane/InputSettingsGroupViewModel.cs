/*
 * Drives the input settings group for flex chart documents: text boxes for the lower limit, upper
 * limit and zero pressure level, and an auto zero button. InitializeComponents fills the parameter
 * and signal fields, adds the components, bounds the three editable values by the pressure range's
 * limiter and subscribes to value changes. Any edit of those three values forces an update of the
 * refresh parameter, and a range change reapplies the limiter. Auto zero runs on a background
 * thread and averages ten measurement samples into a new zero level. Dispose unsubscribes through
 * the same fields, so it relies on InitializeComponents having run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Bases;
using Ralrarex.Plugins.Sensors.PP20x.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.PP20x.Groups.LeftPane
{
    public class InputSettingsGroupViewModel : ShowWhenAllReadGroupViewModelBase<PP20xDeviceModelBase>
    {
        #region Constructors

        public InputSettingsGroupViewModel(IDeviceModelManager deviceModelManager,
            INotificationService notificationService)
            : base(deviceModelManager)
        {
            _notificationService = notificationService;
        }

        #endregion Constructors

        #region Public properties

        public override string DisplayName => GroupTitles.InputSettings;
        public override int SortingIndex => 1;

        #endregion Public properties

        #region Public methods

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is FlexChartDocViewModelBase;
        }

        public override void Dispose()
        {
            UnsubscribeValueChanged();
            base.Dispose();
        }

        #endregion Public methods

        #region Private fields

        private const string AutoZeroText = "Auto zero";

        private readonly ILogger _logger = Logger<InputSettingsGroupViewModel>.Create();
        /// <summary>
        /// Static, so one event is shared by every instance of this group; AutoZeroFunction resets
        /// and waits on it, and MeasurementSignal_Signaled sets it.
        /// </summary>
        private static readonly ManualResetEvent ResetEvent = new ManualResetEvent(false);
        private readonly INotificationService _notificationService;
        private PressureLowerLimitParameter _lowerLimitParam;
        /// <summary>
        /// Replaced with a fresh list at the start of each auto zero run and filled by
        /// MeasurementSignal_Signaled.
        /// </summary>
        private List<double> _measurementHistory = new List<double>();
        private MeasurementValueSignal _measurementSignal;
        private PressureRangeParameter _pressureRangeParam;
        private RefreshParameter _refreshParam;
        private PressureUpperLimitParameter _upperLimitParam;
        private ZeroPressureLevelParameter _zeroPressureParam;

        #endregion Private fields

        #region Private methods

        protected override void InitializeComponents()
        {
            _measurementSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            _pressureRangeParam = DeviceModel.GetParameter<PressureRangeParameter>();
            _refreshParam = DeviceModel.GetParameter<RefreshParameter>();
            _lowerLimitParam = DeviceModel.GetParameter<PressureLowerLimitParameter>();
            _upperLimitParam = DeviceModel.GetParameter<PressureUpperLimitParameter>();
            _zeroPressureParam = DeviceModel.GetParameter<ZeroPressureLevelParameter>();

            //The parameter PressureRangeParameter is not automatically updated by default, so I do explicitly here
            EnsureRangeValueIsLoaded();
            // The limiters are applied only after the range value has been requested above, and
            // the handlers are subscribed last, once every field is set.
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(_lowerLimitParam));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(_upperLimitParam));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(_zeroPressureParam));
            AddComponent(new DeviceGroupButtonViewModel(AutoZeroText, AutoZeroFunctionWithNotification));
            UpdateUiLimiters();
            SubscribeValueChanged();
        }

        protected override void SetupRelevantParameterCollection()
        {
            var relevantParameters = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<PressureRangeParameter>(),
                DeviceModel.GetParameter<PressureLowerLimitParameter>(),
                DeviceModel.GetParameter<PressureUpperLimitParameter>(),
                DeviceModel.GetParameter<ZeroPressureLevelParameter>(),
            };
            _parameterCollection = new ParameterCollection(relevantParameters);
        }

        private void EnsureRangeValueIsLoaded()
        {
            // A read is forced only when the range is not already in sync with the device, which
            // avoids a redundant device read.
            if (_pressureRangeParam.VariableState != VariableState.SyncWithDevice)
            {
                _pressureRangeParam.ForceUpdate();
            }
        }

        private void SubscribeValueChanged()
        {
            _lowerLimitParam.SubscribeValueChanged(Param_ValueChanged);
            _upperLimitParam.SubscribeValueChanged(Param_ValueChanged);
            _zeroPressureParam.SubscribeValueChanged(Param_ValueChanged);
            _pressureRangeParam.SubscribeValueChanged(PressureRangeParam_ValueChanged);
        }

        private void UnsubscribeValueChanged()
        {
            _lowerLimitParam.UnsubscribeValueChanged(Param_ValueChanged);
            _upperLimitParam.UnsubscribeValueChanged(Param_ValueChanged);
            _zeroPressureParam.UnsubscribeValueChanged(Param_ValueChanged);
            _pressureRangeParam.UnsubscribeValueChanged(PressureRangeParam_ValueChanged);
        }

        /// <summary>
        /// The sender and arguments are ignored; a change to any of the three editable values
        /// triggers the same refresh.
        /// </summary>
        private void Param_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            _refreshParam.ForceUpdate();
        }

        /// <summary>
        /// The task is started before it is passed to the notification service, so progress,
        /// completion and fault messages follow the running work. Awaiting it surfaces a fault in
        /// the catch, where it is logged and not rethrown.
        /// </summary>
        private async Task AutoZeroFunctionWithNotification()
        {
            try
            {
                var task = AutoZeroFunction();

                var taskOptions = new TaskOptions("Executing auto zeroing", "Calibrating auto zero...");
                taskOptions.AddCompletionInfo("Auto zero completed");
                taskOptions.AddFaultedInfo("Error during auto zero", "Auto zero failed. Sufficient measurement data could not be gathered.", null, NotificationType.Error);
                _notificationService.Notify(task, taskOptions);
                await task;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Auto zero failed.");
            }
        }

        private Task AutoZeroFunction()
        {
            // Task.Run with a lambda that returns a Task unwraps it, so the Task.FromException
            // result below faults the returned task and the faulted notification is shown.
            return Task.Run(() =>
            {
                var previousZeroLevel = _zeroPressureParam.Value;
                _zeroPressureParam.Value = 10000; //Out of range to make device measure zero pressure then.
                var refreshParam = DeviceModel.GetParameter<RefreshParameter>();
                refreshParam.ForceUpdate();
                // The event is reset before the handler is attached, so a Set left over from an
                // earlier run cannot end this wait at once.
                ResetEvent.Reset();
                _measurementHistory = new List<double>();
                _measurementSignal.Signaled += MeasurementSignal_Signaled;
                // The wait ends at the tenth sample or after 5000 ms, whichever comes first.
                ResetEvent.WaitOne(5000);
                _measurementSignal.Signaled -= MeasurementSignal_Signaled;
                // Any count other than ten means the wait timed out, so the previous zero level is
                // written back and refreshed before the failure is reported.
                if (_measurementHistory.Count != 10)
                {
                    _zeroPressureParam.Value = previousZeroLevel;
                    refreshParam.ForceUpdate();
                    const string message = "Auto zero in PP20 failed because of insufficient measurement data.";
                    _logger.Error(message);
                    return Task.FromException(new Exception(message));
                }

                var average = _measurementHistory.Average();
                // The cast truncates toward zero: an average of 12.7 becomes 12, and an average of
                // -3.6 becomes -3.
                _zeroPressureParam.Value = (long)(int)average;
                refreshParam.ForceUpdate();
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Runs once per measurement sample. At the tenth sample it wakes the waiting auto zero
        /// thread and detaches itself, so the list stops growing.
        /// </summary>
        private void MeasurementSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            _measurementHistory.Add(e.ScaledValue);
            if (_measurementHistory.Count != 10)
            {
                return;
            }

            ResetEvent.Set();
            _measurementSignal.Signaled -= MeasurementSignal_Signaled;
        }

        private void UpdateUiLimiters()
        {
            // The same limiter object is assigned to all three parameters, so their UI bounds
            // always match the current pressure range.
            NumericLimiter rangeLimiter = _pressureRangeParam.ProvidedUiParameter;
            _lowerLimitParam.UiLimiter = rangeLimiter;
            _upperLimitParam.UiLimiter = rangeLimiter;
            _zeroPressureParam.UiLimiter = rangeLimiter;
        }

        /// <summary>
        /// Each range change reapplies the limiter, so the editable fields stay bounded by the new
        /// range.
        /// </summary>
        private void PressureRangeParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateUiLimiters();
        }

        #endregion Private methods
    }
}
