/*
 * Builds a left-pane settings group for data acquisition documents with two sections: near and far
 * range limits, and a zero position. The "Set to max. range" button fills both limit text boxes
 * from the near-range parameter's limiter bounds. The teach button sends a teach command, waits,
 * re-reads the zero position and notifies success only if the value changed. Both button handlers
 * run on the thread pool through Task.Run, and the _teachIsInProcess flag skips a teach request
 * while an earlier one is still running.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Plugins.Sensors.OE40.Docs.Bases;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.Sensors.OE40.Groups.LeftPane.DataAcquisition
{
    public class MeasuringRangeGroupViewModel : DeviceGroupBaseViewModel<OE40DeviceModelBase>
    {
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        private readonly INotificationService _notificationService;
        /// <summary>
        /// Set at the start of a teach and cleared after the result notification; while set,
        /// further teach clicks return immediately.
        /// </summary>
        private bool _teachIsInProcess;

        public MeasuringRangeGroupViewModel(IDeviceModelManager deviceModelManager,
            ICoreServices coreServices,
            IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
            _notificationService = coreServices.NotificationService;
            // Help tip key for the whole group; the zero position section gets its own key below.
            _helpTipServiceAllocator.Assign(this, "OE40.MeasuringRange");
        }

        public override string DisplayName => GroupTitles.MeasuringRange;

        public override int SortingIndex => 1;

        /// <summary>
        /// The group appears only for documents derived from DataAcquisitionDocViewModelBase,
        /// whatever the item is.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
            doc is DataAcquisitionDocViewModelBase;

        protected override void InitializeDeviceGroupComponents()
        {
            DeviceGroupSectionViewModel rangeLimits = AddSection(new DeviceGroupSectionViewModel("Range limits"));
            var nearLimit = DeviceModel.GetParameter<INearRangeParameter>();
            var farLimit = DeviceModel.GetParameter<IFarRangeParameter>();
            var nearLimitVm = new DeviceGroupTextAndTextBoxViewModel(nearLimit);
            var farLimitVm = new DeviceGroupTextAndTextBoxViewModel(farLimit);

            // The lambda captures the two text box view models so the handler can overwrite what
            // they display.
            var setToMax = new DeviceGroupButtonViewModel(
                "Set to max. range", () => SetToMax(nearLimitVm, farLimitVm, DeviceModel));

            rangeLimits.AddComponent(nearLimitVm);
            rangeLimits.AddComponent(farLimitVm);
            rangeLimits.AddComponent(setToMax);

            DeviceGroupSectionViewModel zeroPosition =
                AddSection(new DeviceGroupSectionViewModel("Zero position"));

            _helpTipServiceAllocator.Assign(zeroPosition, "OE40.ZeroPosition");

            var visibilityConditions = new List<Enum>
            {
                DetectionModeParameter.States.DetailedRange, DetectionModeParameter.States.ExtendedRange
            };
            // The zero position section is visible only while the detection mode parameter is in
            // DetailedRange or ExtendedRange.
            zeroPosition.VisibilityCondition = new StateVisibilityCondition(
                DeviceModel.GetParameter<DetectionModeParameter>(), visibilityConditions);

            var parameter = DeviceModel.GetParameter<ZeroPositionFloatParameter>();
            var zeroPositionImpl = new DeviceGroupTextAndTextBoxViewModel(parameter);

            var teachZeroPosition = new DeviceGroupButtonViewModel("Teach current position", TryTeachZeroPosition);

            zeroPosition.AddComponent(zeroPositionImpl);
            zeroPosition.AddComponent(teachZeroPosition);
        }

        private Task TryTeachZeroPosition() => Task.Run(async () =>
        {
            if (_teachIsInProcess)
            {
                return;
            }

            _teachIsInProcess = true;
            var zeroPositionPar = DeviceModel.GetParameter<ZeroPositionFloatParameter>();
            // Refreshes the parameter first so the baseline compared after the teach matches the
            // device's current value.
            zeroPositionPar.UpdateIfDynamicOrNotInSync();
            float zeroPositionBeforeTeach = zeroPositionPar.Value;

            DeviceModel.GetCommand<TeachZeroPositionCommand>().SendCommand();
            // Fixed one second pause before the value is read back; the command's completion is
            // not awaited here.
            await Task.Delay(1000);

            if (CheckTeachResult(zeroPositionBeforeTeach))
                _notificationService.NotifySuccess("Teach succeeded", "Zero position teach succeeded",
                    new DisplayOptions(DisplayDuration.For30Seconds), null);
            else
                _notificationService.NotifyWarning("Teach failed", "Zero position teach failed",
                    new DisplayOptions(DisplayDuration.For30Seconds), null);

            _teachIsInProcess = false;
        });

        /// <summary>
        /// Forces a fresh read and treats any change in value as success, so a teach that yields
        /// the same position as before is reported as failed.
        /// </summary>
        private bool CheckTeachResult(float zeroPositionBeforeTeach)
        {
            var zeroPositionAfterTeach = DeviceModel.GetParameter<ZeroPositionFloatParameter>();
            zeroPositionAfterTeach.ForceUpdate();
            return zeroPositionBeforeTeach != zeroPositionAfterTeach.Value;
        }

        private Task SetToMax(DeviceGroupTextAndTextBoxViewModel nearLimitVm,
            DeviceGroupTextAndTextBoxViewModel farLimitVm,
            OE40DeviceModelBase deviceModelBase) => Task.Run(() =>
        {
            var nearLimit = deviceModelBase.GetParameter<INearRangeParameter>();
            // Scales the limiter bounds by 1000 for display, for example a limiter minimum of 0.05
            // becomes the text "50".
            const double timesVariable = 1000.0;
            // Only DisplayText is written, so the new limits go through the text box's own input
            // path; CurrentCulture keeps the decimal separator consistent with the UI.
            nearLimitVm.DisplayText = (nearLimit.Limiter.Min * timesVariable).ToString(CultureInfo.CurrentCulture);
            // The far box takes the maximum of the same near-range limiter read above.
            farLimitVm.DisplayText = (nearLimit.Limiter.Max * timesVariable).ToString(CultureInfo.CurrentCulture);
        });
    }
}
