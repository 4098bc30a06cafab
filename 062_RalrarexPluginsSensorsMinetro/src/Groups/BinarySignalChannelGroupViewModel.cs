/*
 * Builds the binary-signal-channel panel and drives the device's teach-in workflow from it.
 * InitializeDeviceGroupComponents adds sections for switch points, 1-point teach, 2-point teach,
 * polarity and time filter, depending on which parameters and commands the device model offers,
 * and caches the teach-state parameter. Teach buttons send device commands on a worker thread.
 * Activation subscribes to teach-state changes and deactivation unsubscribes. A state change to a
 * success state asks the user whether to apply or cancel the teach, and a failure state cancels it
 * and shows an error.
 */
using Autofac;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Minetro.Docs;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;
using Nito.AsyncEx;
using System;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;

namespace Ralrarex.Plugins.Sensors.Minetro.Groups
{
    public sealed class BinarySignalChannelGroupViewModel : DeviceGroupBaseViewModel<MinetroDeviceModelBase>
    {
        private readonly IWindowManager _windowManager;
        /// <summary>
        /// Set in InitializeDeviceGroupComponents and read by the activation hooks and the state
        /// handler, so those rely on it having been assigned first.
        /// </summary>
        private ITeachStateParameter _teachStateParameter;

        public BinarySignalChannelGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager) : 
            base(deviceModelManager)
        {
            _windowManager = windowManager;
        }

        public override string DisplayName
        {
            get
            {
                return GroupTitles.BinarySignalChannel;
            }
        }

        public override int SortingIndex => 0;

        public bool Has1PointTeach => DeviceModel.HasCommand<StaticTeachSetPoint1Command>();
        /// <summary>
        /// True only when both the TP1 and TP2 commands exist, because the 2-point section offers a
        /// button for each.
        /// </summary>
        private bool Has2PointTeach => DeviceModel.HasCommand<TeachSp1Tp1Command>() && DeviceModel.HasCommand<TeachSp1Tp2Command>();

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is ParametrizationDocViewModel || doc is MonitoringDocViewModel;
        }

        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            // Removing the handler before adding it keeps repeated activations from attaching it
            // twice, which would show each teach dialog and send each command more than once.
            _teachStateParameter.ValueChanged -= TeachStateParameter_ValueChanged;
            _teachStateParameter.ValueChanged += TeachStateParameter_ValueChanged;
            await base.OnActivateAsync(cancellationToken);
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            // Guarded because the field may still be null when the group is deactivated.
            if (_teachStateParameter != null)
            {
                _teachStateParameter.ValueChanged -= TeachStateParameter_ValueChanged;
            }
            await base.OnDeactivateAsync(close, cancellationToken);
        }

        protected override void InitializeDeviceGroupComponents()
        {
            _teachStateParameter = DeviceModel.GetParameter<ITeachStateParameter>();

            // This section is always added, even if neither set-point parameter exists, so it can
            // appear empty.
            DeviceGroupSectionViewModel switchPointSection = AddSection(new DeviceGroupSectionViewModel("Switch points"));

            if (DeviceModel.HasParameter<Bdc1SetPoint1Parameter>())
            {
                Bdc1SetPoint1Parameter bdc1SetPoint1Parameter = DeviceModel.GetParameter<Bdc1SetPoint1Parameter>();

                switchPointSection.AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel(bdc1SetPoint1Parameter));
            }

            if (DeviceModel.HasParameter<Bdc1SetPoint2Parameter>())
            {
                Bdc1SetPoint2Parameter bdc1SetPoint2Parameter = DeviceModel.GetParameter<Bdc1SetPoint2Parameter>();

                switchPointSection.AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel(bdc1SetPoint2Parameter));
            }

            // Sections appear in the order they are added: switch points, 1-point teach, 2-point
            // teach, polarity, then time filter.
            if (Has1PointTeach)
            {
                DeviceGroupSectionViewModel teachSection = AddSection(new DeviceGroupSectionViewModel("1-Point teach"));
                // The button label comes from the command's own Title, while the 2-point buttons
                // below use fixed labels.
                DeviceGroupButtonViewModel startTeachInCommand = new DeviceGroupButtonViewModel(
                    DeviceModel.GetCommand<StaticTeachSetPoint1Command>().Title,
                    SendTeachSp1Command);

                teachSection.AddComponent(startTeachInCommand);
            }

            if (Has2PointTeach)
            {
                DeviceGroupSectionViewModel teachSection = AddSection(new DeviceGroupSectionViewModel("2-Point teach"));
                DeviceGroupButtonViewModel startTeachInSetPoint1Tp1Command = new DeviceGroupButtonViewModel(
                    "Teach SP1 TP1",
                    StartTeachSetPoint1Tp1Teach);

                DeviceGroupButtonViewModel startTeachInSetPoint1Tp2Command = new DeviceGroupButtonViewModel(
                    "Teach SP1 TP2",
                    StartTeachSetPoint1Tp2Teach);


                teachSection.AddComponent(startTeachInSetPoint1Tp1Command);
                teachSection.AddComponent(startTeachInSetPoint1Tp2Command);
            }

            if (DeviceModel.HasParameter<BdcPolarityParameter>())
            {
                DeviceGroupSectionViewModel polaritySection = AddSection(new DeviceGroupSectionViewModel("Polarity"));
                BdcPolarityParameter bdcPolarityParameter = DeviceModel.GetParameter<BdcPolarityParameter>();

                polaritySection.AddComponent(
                    new DeviceGroupRadioBoxViewModel(bdcPolarityParameter));
            }

            // The three time-filter parameters are fetched without a HasParameter check, unlike
            // the optional parameters above.
            DeviceGroupSectionViewModel filterSection = AddSection(new DeviceGroupSectionViewModel("Time filter"));

            filterSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<BdcResponseDelayFilterParameter>()));

            BdcReleaseDelayFilterParameter bdcReleaseDelayFilterParameter = DeviceModel.GetParameter<BdcReleaseDelayFilterParameter>();

            filterSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(bdcReleaseDelayFilterParameter));

            BdcPulseDurationParameter bdcDurationFilterParameter = DeviceModel.GetParameter<BdcPulseDurationParameter>();

            filterSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(bdcDurationFilterParameter));
        }

        private Task SendTeachSp1Command()
        {

            // Task.Run moves the device traffic off the calling thread. Any pending teach is
            // cancelled before the new one starts, and the null-conditional Invoke sends nothing
            // if CreateDeviceCommand returns null.
            return Task.Run(() =>
            {
                StaticTeachSetPoint1Command command = DeviceModel.GetCommand<StaticTeachSetPoint1Command>();

                SendCancelCommandBeforeStartTeaching();
                CreateDeviceCommand(command)?.Invoke();
            });
        }

        private Task StartTeachSetPoint1Tp1Teach()
        {
            return Task.Run(() =>
            {
                SendCancelCommandBeforeStartTeaching();
                CreateDeviceCommand(DeviceModel.GetCommand<TeachSp1Tp1Command>())?.Invoke();
            });
        }

        private Task StartTeachSetPoint1Tp2Teach()
        {
            return Task.Run(() =>
            {
                // Unlike the 1-point and TP1 handlers, this one sends no cancel command before its
                // teach command.
                CreateDeviceCommand(DeviceModel.GetCommand<TeachSp1Tp2Command>())?.Invoke();
            });
        }

        private void SendCancelCommandBeforeStartTeaching()
        {
            CreateDeviceCommand(DeviceModel.GetCommand<CancelTeachCommand>())?.Invoke();
        }

        private void TeachStateParameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
        {
            // Only values of type TeachStateParameter.States are handled, and within them only the
            // two cases below. Every other flag or state leaves the UI unchanged.
            Enum actualState = _teachStateParameter.ActualStateFlag;

            if (actualState is TeachStateParameter.States)
            {
                switch ((TeachStateParameter.States)actualState)
                {
                    case TeachStateParameter.States.Ble_TeachingIordIsIo:
                        ShowTeachingIsIoMessage();
                        break;
                    case TeachStateParameter.States.Ble_TeachingIordIsNio:
                        // The teach is cancelled on the device before the error dialog is shown,
                        // so the device is no longer in teach mode while the user reads it.
                        CreateDeviceCommand(DeviceModel.GetCommand<CancelTeachCommand>())?.Invoke();
                        ShowTeachingIsNioMessage();
                        break;
                }
            }
        }

        private void ShowTeachingIsNioMessage()
        {
            var message = new DialogViewModel("Error", "Teaching was not possible. Please make sure that the measured value, which is used for teaching, is valid.",
                                              DialogSize.Small, DefaultButtons.None);

            // The dialog is shown on the UI thread, and AsyncContext.Run blocks there until
            // ShowDialogAsync completes.
            Execute.OnUIThread(() => AsyncContext.Run(() => _windowManager.ShowDialogAsync(message)));
        }

        private void ShowTeachingIsIoMessage()
        {
            var message = new DialogViewModel("Success", "Teaching was successful. Do you want to save the parameters persistently?",
                                              DialogSize.Small, DefaultButtons.YesAndNo);

            // result stays null unless the dialog returns a value. It is read after the UI-thread
            // call has run.
            bool? result = null;
            Execute.OnUIThread(() => result = AsyncContext.Run(() => _windowManager.ShowSelfClosingDialogAsync(this, message)));

            // With no answer, neither apply nor cancel is sent and the teach is left as it is.
            if (result == null)
                return;

            // Yes applies the taught values. No, or any other false result, cancels the teach.
            if (result == true)
            {
                CreateDeviceCommand(DeviceModel.GetCommand<ApplyTeachCommand>())?.Invoke();
            }
            else
            {
                CreateDeviceCommand(DeviceModel.GetCommand<CancelTeachCommand>())?.Invoke();
            }
        }
    }
}
