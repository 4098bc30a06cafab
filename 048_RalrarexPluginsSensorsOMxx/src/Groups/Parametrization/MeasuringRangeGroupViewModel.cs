/*
 * Builds the measuring-range group shown in monitoring and parametrization documents. It has one
 * section with near and far limit text boxes and a button that fills both boxes from limiter
 * bounds, and one section with a zero-position box and a teach button. Teaching runs on a
 * background task guarded by a flag. It snapshots the zero position, sends the teach command,
 * waits one second, forces a fresh read and reports success only if the value changed.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Plugins.Sensors.OMxx.Docs;
using Ralrarex.Plugins.Sensors.OMxx.Parameters;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.Sensors.OMxx.Groups.Parametrization
{
    public class MeasuringRangeGroupViewModel : DeviceGroupBaseViewModel<OMxxDeviceModelBase>
    {
        /// <summary>
        /// Taken from the core services at construction and used only to report teach outcomes.
        /// </summary>
        private readonly INotificationService _notificationService;
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        /// <summary>
        /// True while a teach task runs, so a second click during that time returns at once instead
        /// of starting an overlapping teach; it is cleared after the notification.
        /// </summary>
        private bool _teachIsInProcess;

        public MeasuringRangeGroupViewModel(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            _notificationService = coreServices.NotificationService;
            // Only the help-tip allocator is null-checked here; coreServices is dereferenced on
            // the line above.
            _helpTipServiceAllocator = helpTipServiceAllocator ?? throw new ArgumentNullException(nameof(helpTipServiceAllocator));
        }

        public override string DisplayName => GroupTitles.MeasuringRange;

        public override int SortingIndex => 1;

        /// <summary>
        /// The choice depends only on the document type; the item argument is not consulted.
        /// </summary>
        public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc) =>
            doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel;

        protected override void InitializeDeviceGroupComponents()
        {
            var limitsSectionVm = AddSection<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Range limits"));
            _helpTipServiceAllocator.Assign(limitsSectionVm, "OMxx.MeasuringRangeLimits");

            var nearLimit = DeviceModel.GetParameter<INearRangeParameter>();
            var farLimit = DeviceModel.GetParameter<IFarRangeParameter>();

            var nearLimitVm = new DeviceGroupTextAndTextBoxViewModel(nearLimit);
            var farLimitVm = new DeviceGroupTextAndTextBoxViewModel(farLimit);
            // The lambda captures both box view models and reads DeviceModel when clicked, so the
            // button writes into the boxes shown in this section.
            var maxRangeButtonVm = new DeviceGroupButtonViewModel("Set to max. range", () => SetToMax(nearLimitVm, farLimitVm, DeviceModel));

            limitsSectionVm.AddComponent(nearLimitVm);
            limitsSectionVm.AddComponent(farLimitVm);
            limitsSectionVm.AddComponent(maxRangeButtonVm);

            var zeroPositionSectionVm = AddSection<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Zero position"));
            _helpTipServiceAllocator.Assign(zeroPositionSectionVm, "OMxx.MeasuringRangeZeroPosition");
            // This box is bound to the alternative zero-position parameter (sub-index 1), while
            // teaching below reads the base ZeroPositionParameter.
            var zeroPositionVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AlternativeZeroPositionParameter>());
            var teachZeroPositionVm = new DeviceGroupButtonViewModel("Teach current position", TryTeachZeroPosition);

            zeroPositionSectionVm.AddComponent(zeroPositionVm);
            zeroPositionSectionVm.AddComponent(teachZeroPositionVm);
        }

        /// <summary>
        /// Runs on the thread pool so the one-second wait does not block the caller; the returned
        /// task completes after the notification is sent.
        /// </summary>
        private Task TryTeachZeroPosition()
            => Task.Run(async () =>
            {
                // Checking for parallelism. Prevent parallel teaching, because results will be wrong.
                if (_teachIsInProcess)
                {
                    return;
                }
                _teachIsInProcess = true;

                var zeroPositionParameter = DeviceModel.GetParameter<ZeroPositionParameter>();
                // Refreshes the value before the snapshot so the later comparison starts from the
                // device's current reading.
                zeroPositionParameter.UpdateIfDynamicOrNotInSync();

                long zeroPositionBeforeTeach = zeroPositionParameter.Value;

                DeviceModel.GetCommand<Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc.TeachZeroPositionCommand>().SendCommand();

                // The result is read back only after this pause.
                await Task.Delay(1000);

                bool teachSuccess = CheckTeachResult(zeroPositionBeforeTeach);

                if (teachSuccess)
                {
                    _notificationService.NotifySuccess("Teach succeeded", "Zero position teach succeeded", new DisplayOptions(DisplayDuration.For30Seconds), null);
                }
                else
                {
                    _notificationService.NotifyWarning("Teach failed", "Zero position teach failed", new DisplayOptions(DisplayDuration.For30Seconds), null);
                }

                _teachIsInProcess = false;
            });

        /// <summary>
        /// Forces a read instead of relying on a cached value. Success means only that the value
        /// differs: 120 before and 95 after gives true, and 120 both times gives false.
        /// </summary>
        private bool CheckTeachResult(long zeroPositionBeforeTeach)
        {
            var zeroPositionParameter = DeviceModel.GetParameter<ZeroPositionParameter>();
            zeroPositionParameter.ForceUpdate();
            return zeroPositionBeforeTeach != zeroPositionParameter.Value;
        }

        /// <summary>
        /// Both box texts come from the near-range parameter's limiter, formatted with the current
        /// culture. For example, Min 50 and Max 2000 show "50" and "2000". It finishes
        /// synchronously and returns a completed task to fit the button's task-returning callback.
        /// </summary>
        private static Task SetToMax(
            DeviceGroupTextAndTextBoxViewModel nearLimitVm,
            DeviceGroupTextAndTextBoxViewModel farLimitVm,
            OMxxDeviceModelBase deviceModelBase)
        {
            var nearLimit = deviceModelBase.GetParameter<INearRangeParameter>();

            nearLimitVm.DisplayText = nearLimit.Limiter.Min.ToString(CultureInfo.CurrentCulture);
            farLimitVm.DisplayText = nearLimit.Limiter.Max.ToString(CultureInfo.CurrentCulture);

            return Task.CompletedTask;
        }
    }
}
