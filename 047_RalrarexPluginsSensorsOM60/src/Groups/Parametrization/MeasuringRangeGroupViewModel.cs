/*
 * Builds the measuring-range settings panel for an OM60 device model, offered only alongside data
 * acquisition documents. Initialization adds two sections: near and far range text boxes with a
 * button that fills them from a range limiter, and a zero-position text box with a teach button.
 * The teach button runs on the thread pool. It reads the zero position, sends the teach command,
 * waits one second, and then re-reads the value to decide between a success or a warning
 * notification. A flag shared across runs makes a click during an ongoing teach return without
 * doing anything.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.Sensors.OM60.Docs.Bases;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.OM60.Groups.Parametrization
{
    public class MeasuringRangeGroupViewModel : DeviceGroupBaseViewModel<OM60DeviceModelBase>
    {
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        private readonly INotificationService _notificationService;

        /// <summary>
        /// Set at the start of a teach run and cleared at its end, so a run that finds it set
        /// returns at once.
        /// </summary>
        private bool _teachIsInProcess;

        public MeasuringRangeGroupViewModel(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _notificationService = coreServices.NotificationService;
            _helpTipServiceAllocator = helpTipServiceAllocator ?? throw new ArgumentNullException(nameof(helpTipServiceAllocator));
        }

        public override string DisplayName => GroupTitles.MeasuringRange;
        public override int SortingIndex => 1;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument is not consulted; only the document's type decides whether this
            // group appears.
            return doc is DataAcquisitionDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            var rangeSectionViewModel = AddSection(new DeviceGroupSectionViewModel("Range limits"));
            _helpTipServiceAllocator.Assign(rangeSectionViewModel, "OM60.MeasuringRangeLimits");

            var nearLimit = DeviceModel.GetParameter<INearRangeParameter>();
            var farLimit = DeviceModel.GetParameter<IFarRangeParameter>();

            var nearLimitVm = new DeviceGroupTextAndTextBoxViewModel(nearLimit);
            var farLimitVm = new DeviceGroupTextAndTextBoxViewModel(farLimit);
            // The action captures both text-box view models so SetToMax can overwrite their
            // displayed text directly.
            var setToMaxRangeVm = new DeviceGroupButtonViewModel("Set to max. range", () => SetToMax(nearLimitVm, farLimitVm, DeviceModel));

            rangeSectionViewModel.AddComponent(nearLimitVm);
            rangeSectionViewModel.AddComponent(farLimitVm);
            rangeSectionViewModel.AddComponent(setToMaxRangeVm);

            var zeroPositionSectionViewModel = AddSection(new DeviceGroupSectionViewModel("Zero position"));
            _helpTipServiceAllocator.Assign(zeroPositionSectionViewModel, "OM60.MeasuringRangeZeroPosition");

            var zeroPosition = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ZeroPositionFloatParameter>());
            var teachCurrentPosVm = new DeviceGroupButtonViewModel("Teach current position", TryTeachZeroPosition);

            zeroPositionSectionViewModel.AddComponent(zeroPosition);
            zeroPositionSectionViewModel.AddComponent(teachCurrentPosVm);
        }

        private Task TryTeachZeroPosition()
        {
            return Task.Run(async () =>
            {
                if (_teachIsInProcess)
                {
                    return;
                }

                _teachIsInProcess = true;

                var zeroPositionParameter = DeviceModel.GetParameter<ZeroPositionFloatParameter>();
                // Refreshes the value before capturing it, so the later comparison starts from the
                // device's current zero position rather than a stale one.
                zeroPositionParameter.UpdateIfDynamicOrNotInSync();
                var zeroPositionBeforeTeach = zeroPositionParameter.Value;

                DeviceModel.GetCommand<Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc.TeachZeroPositionCommand>().SendCommand();

                // Gives the device one second after the command before the value is read back in
                // CheckTeachResult.
                await Task.Delay(1000);

                if (CheckTeachResult(zeroPositionBeforeTeach))
                {
                    _notificationService.NotifySuccess("Teach succeeded", "Zero position teach succeeded", new DisplayOptions(DisplayDuration.For5Seconds), null);
                }
                else
                {
                    _notificationService.NotifyWarning("Teach failed", "Zero position teach failed", new DisplayOptions(DisplayDuration.For5Seconds), null);
                }

                // Cleared only after the notification is sent, so clicks during the one-second
                // wait and the read-back are ignored.
                _teachIsInProcess = false;
            });
        }

        private bool CheckTeachResult(float zeroPositionBeforeTeach)
        {
            var zeroPositionParameter = DeviceModel.GetParameter<ZeroPositionFloatParameter>();
            // Updates the parameter before reading Value, so the comparison uses the value present
            // after the teach command.
            zeroPositionParameter.ForceUpdate();

            // Success means the value moved by more than 0.02. For example, 10.00 before and 10.05
            // after gives 0.05, which counts as success, while 10.01 after gives 0.01, which
            // counts as failure.
            return Math.Abs(zeroPositionBeforeTeach - zeroPositionParameter.Value) > 0.02;
        }

        private static Task SetToMax(DeviceGroupTextAndTextBoxViewModel nearLimitVm, DeviceGroupTextAndTextBoxViewModel farLimitVm, OM60DeviceModelBase deviceModelBase)
        {
            // Both limits come from the near-range parameter's limiter: Min goes to the near box
            // and Max to the far box.
            var limiter = deviceModelBase.GetParameter<INearRangeParameter>().Limiter;

            // Only the displayed text changes here, formatted in the current culture; this method
            // writes no parameter value itself.
            nearLimitVm.DisplayText = limiter.Min.ToString(CultureInfo.CurrentCulture);
            farLimitVm.DisplayText = limiter.Max.ToString(CultureInfo.CurrentCulture);
            // The work is synchronous, so an already completed task satisfies the button's
            // Task-returning action.
            return Task.CompletedTask;
        }
    }
}
