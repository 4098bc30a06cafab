/*
 * Shows one information panel and header per switch output, for three switches, each panel chosen
 * from the current state flag of that switch's device state parameter. The constructor fetches the
 * three state parameters, subscribes one shared handler to all of them and then builds the first
 * panels. The handler routes a change to its switch by the parameter's variable id. The refresh
 * path then keeps the panel if it still fits the state, or disposes it and builds a new one with a
 * fresh header. Dispose detaches the handler and disposes the current panels.
 */
using System;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.ApplicationCharts.SscApplicationViewModels;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Caliburn.Micro;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.ApplicationCharts
{
    public class SscApplicationInformationViewModel : Screen, IDeviceDocComponent, IDisposable
    {
        private readonly IDeviceModel _deviceModel;

        private readonly INotificationService _notificationService;

        private readonly HogSsc1StateParameter _ssc1SourceParam;

        private readonly HogSsc2StateParameter _ssc2SourceParam;

        private readonly HogSsc3StateParameter _ssc3SourceParam;

        private string _ssc1Header;

        private IHaveSscApplicationInfo _ssc1ViewModel;

        private string _ssc2Header;

        private IHaveSscApplicationInfo _ssc2ViewModel;

        private string _ssc3Header;

        private IHaveSscApplicationInfo _ssc3ViewModel;

        public SscApplicationInformationViewModel(IDeviceModel deviceModel, INotificationService notificationService)
        {
            _deviceModel = deviceModel;
            _notificationService = notificationService;
            _ssc1SourceParam = _deviceModel.GetParameter<HogSsc1StateParameter>();
            _ssc2SourceParam = _deviceModel.GetParameter<HogSsc2StateParameter>();
            _ssc3SourceParam = _deviceModel.GetParameter<HogSsc3StateParameter>();
            // One handler serves all three parameters, so SourceParam_ValueChanged must work out
            // from the sender which switch changed.
            _ssc1SourceParam.ValueChanged += SourceParam_ValueChanged;
            _ssc2SourceParam.ValueChanged += SourceParam_ValueChanged;
            _ssc3SourceParam.ValueChanged += SourceParam_ValueChanged;
            // On first run every panel is still null, so RefreshNeeded returns true for each
            // switch and all three panels and headers are built here.
            InitializeSscInformation();
        }

        public string Ssc1Header
        {
            get
            {
                return _ssc1Header;
            }
            private set
            {
                Set(ref _ssc1Header, value);
            }
        }

        public string Ssc2Header
        {
            get
            {
                return _ssc2Header;
            }
            private set
            {
                Set(ref _ssc2Header, value);
            }
        }

        public string Ssc3Header
        {
            get
            {
                return _ssc3Header;
            }
            private set
            {
                Set(ref _ssc3Header, value);
            }
        }

        public IHaveSscApplicationInfo Ssc1ViewModel
        {
            get
            {
                return _ssc1ViewModel;
            }
            private set
            {
                Set(ref _ssc1ViewModel, value);
            }
        }

        public IHaveSscApplicationInfo Ssc2ViewModel
        {
            get
            {
                return _ssc2ViewModel;
            }
            private set
            {
                Set(ref _ssc2ViewModel, value);
            }
        }

        public IHaveSscApplicationInfo Ssc3ViewModel
        {
            get
            {
                return _ssc3ViewModel;
            }
            private set
            {
                Set(ref _ssc3ViewModel, value);
            }
        }

        public void Dispose()
        {
            // The handler is detached first, so no parameter change can rebuild a panel while the
            // panels are being disposed.
            _ssc1SourceParam.UnsubscribeValueChanged(SourceParam_ValueChanged);
            _ssc2SourceParam.UnsubscribeValueChanged(SourceParam_ValueChanged);
            _ssc3SourceParam.UnsubscribeValueChanged(SourceParam_ValueChanged);
            // A panel can be null when the switch state matched no panel kind, hence the
            // null-conditional calls.
            Ssc1ViewModel?.Dispose();
            Ssc2ViewModel?.Dispose();
            Ssc3ViewModel?.Dispose();
        }

        /// <summary>
        /// The same text goes to all three switches, but only panels that are mechanical
        /// calculation view models take it; other panel kinds ignore it.
        /// </summary>
        public void AdjustOutsideErrorInformation(string info)
        {
            SetOutsideErrorInformation(_ssc1ViewModel, info);
            SetOutsideErrorInformation(_ssc2ViewModel, info);
            SetOutsideErrorInformation(_ssc3ViewModel, info);
        }

        /// <summary>
        /// This can be called again at any time: panels that still match their state are kept, and
        /// only stale ones are rebuilt.
        /// </summary>
        public void InitializeSscInformation()
        {
            ApplyRefreshToSscViewModel(_ssc1SourceParam, Ssc1ViewModel);
            ApplyRefreshToSscViewModel(_ssc2SourceParam, Ssc2ViewModel);
            ApplyRefreshToSscViewModel(_ssc3SourceParam, Ssc3ViewModel);
        }

        private void SourceParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // Senders that are not LongParameter instances are ignored.
            if (sender is not LongParameter longParam)
            {
                return;
            }

            // The first matching substring wins, tested in the order SSC1, SSC2, SSC3; an id
            // matching none of them changes nothing.
            if (longParam.VariableId.Contains("SSC1"))
            {
                HandleSourceChanged(_ssc1SourceParam, Ssc1ViewModel);
            }
            else if (longParam.VariableId.Contains("SSC2"))
            {
                HandleSourceChanged(_ssc2SourceParam, Ssc2ViewModel);
            }
            else if (longParam.VariableId.Contains("SSC3"))
            {
                HandleSourceChanged(_ssc3SourceParam, Ssc3ViewModel);
            }
        }

        private void HandleSourceChanged(HogSscStateParameter sscSourceParam, IHaveSscApplicationInfo sscViewModel)
        {
            ApplyRefreshToSscViewModel(sscSourceParam, sscViewModel);
        }

        private void ApplyRefreshToSscViewModel(HogSscStateParameter sscSourceParam, IHaveSscApplicationInfo sscViewModel)
        {
            // The current panel is kept when its kind, and for speed states its monitored speed,
            // already matches the state flag.
            if (!RefreshNeeded(sscViewModel, sscSourceParam.ActualStateFlag))
            {
                return;
            }

            // The old panel is disposed before being replaced; the argument is the switch's
            // current property value, or null.
            sscViewModel?.Dispose();
            // This prefix is used only for switch 1: when the switch count parameter equals 1 the
            // header reads "Switch: " plus the state title, otherwise "Switch 1: " plus the title.
            string header = _deviceModel
                .GetParameter<ISwitchCountParameter>().Value == 1 ?
                "Switch" : "Switch 1";
            // The slot to update is picked by the runtime type of the parameter, then read through
            // the matching field, which refers to the same parameter.
            switch (sscSourceParam)
            {
                case HogSsc1StateParameter:
                    // GetInfoVm can return null, but the header is still rewritten from the
                    // current state title.
                    Ssc1ViewModel = GetInfoVm(_ssc1SourceParam.ActualStateFlag);
                    Ssc1Header = $"{header}: {_ssc1SourceParam.ActualStateTitle}";
                    break;
                case HogSsc2StateParameter:
                    Ssc2ViewModel = GetInfoVm(_ssc2SourceParam.ActualStateFlag);
                    Ssc2Header = $"Switch 2: {_ssc2SourceParam.ActualStateTitle}";
                    break;
                case HogSsc3StateParameter:
                    Ssc3ViewModel = GetInfoVm(_ssc3SourceParam.ActualStateFlag);
                    Ssc3Header = $"Switch 3: {_ssc3SourceParam.ActualStateTitle}";
                    break;
            }
        }

        private void SetOutsideErrorInformation(IHaveSscApplicationInfo infoVm, string info)
        {
            if (infoVm is MechanicalConfigurationCalculationViewModelBase mechanicalViewModel)
            {
                mechanicalViewModel.SetOutsideErrorInformation(info);
            }
        }

        /// <summary>
        /// Each speed state uses SpeedSwitchInformationViewModel, which gets the state value
        /// itself. Any value that is not one of the listed states, including null, yields no panel.
        /// </summary>
        private IHaveSscApplicationInfo GetInfoVm(Enum sscValue)
        {
            if (sscValue is HogSscStateParameter.States ssc)
            {
                switch (ssc)
                {
                    case HogSscStateParameter.States.Standstill:
                        return new StandstillInformationViewModel(_deviceModel, _notificationService);
                       
                    case HogSscStateParameter.States.Direction:
                        return new DirectionInformationViewModel(_deviceModel, _notificationService);
                        
                    case HogSscStateParameter.States.Speed1:
                    case HogSscStateParameter.States.Speed2:
                    case HogSscStateParameter.States.Speed3:
                        return new SpeedSwitchInformationViewModel(_deviceModel, sscValue, _notificationService);
                }
            }

            return null;
        }
        /// <summary>
        /// Despite its name, the second argument receives the state flag, not a title.
        /// </summary>
        private static bool RefreshNeeded(IHaveSscApplicationInfo sscViewModel, Enum actualStateTitle)
        {
            if (actualStateTitle is HogSscStateParameter.States ssc)
            {
                switch (ssc)
                {
                    case HogSscStateParameter.States.Standstill:
                        return sscViewModel is not StandstillInformationViewModel;
                    case HogSscStateParameter.States.Direction:
                        return sscViewModel is not DirectionInformationViewModel;
                    case HogSscStateParameter.States.Speed1:
                    case HogSscStateParameter.States.Speed2:
                    case HogSscStateParameter.States.Speed3:
                        // A speed panel is kept only while its SpeedMonitor equals the current
                        // flag. If the panel was built for Speed1 and the flag becomes Speed2,
                        // Equals fails unless SpeedMonitor already equals Speed2, and the panel is
                        // rebuilt.
                        return sscViewModel is not SpeedSwitchInformationViewModel speedSwitchInformation ||
                            !speedSwitchInformation.SpeedMonitor.Equals(actualStateTitle);
                }
            }

            // For an unlisted state or a null flag this returns true, so each change disposes the
            // current panel and leaves the slot null.
            return true;
        }
    }
}
