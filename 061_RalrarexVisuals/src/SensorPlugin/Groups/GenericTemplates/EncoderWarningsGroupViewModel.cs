/*
 * Builds the encoder warnings panel for a device model. When the device has both a
 * supported-warnings mask and a warnings value, it adds one indicator row for each supported bit,
 * each bound to the same warnings parameter. Every row has two states keyed on its own bit: a
 * cleared bit shows the inactive color, and a set bit shows the warning color. The two
 * mounting-error rows are the exception and show the alert color instead. The constructor sets the
 * sorting index and the optional help tip, InitializeDeviceGroupComponents builds the rows, and
 * IsGroupAssociatedWith uses the injected condition.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates
{
    public sealed class EncoderWarningsGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
    {
        /// <summary>
        /// The constructor stores this without checking for null, and a null value makes
        /// IsGroupAssociatedWith return false for every item and document.
        /// </summary>
        private readonly DeviceModelDependentIsAssociatedCondition _deviceModelDependentIsAssociatedCondition;
        public EncoderWarningsGroupViewModel(
            IDeviceModelManager deviceModelManager,
            DeviceModelDependentIsAssociatedCondition deviceModelDependentIsAssociatedCondition,
            IHelpTipServiceAllocator helpTipServiceAllocator,
            string? helpId = null,
            int sortingIndex = 1)
            : base(deviceModelManager)
        {
            _deviceModelDependentIsAssociatedCondition = deviceModelDependentIsAssociatedCondition;
            // The sortingIndex parameter defaults to 1 when the caller passes none.
            SortingIndex = sortingIndex;
            // A null or empty helpId skips help tip assignment. The ! only quiets nullable
            // analysis, which does not see the extension method's check.
            if (!helpId.IsNullOrEmpty())
            {
                helpTipServiceAllocator.Assign(this, helpId!);
            }
        }

        public override string DisplayName => GroupTitles.EncoderWarnings;

        public override bool IsOnAlternativePane => true;

        /// <summary>
        /// Short-circuits to false when no condition was injected. Otherwise it delegates to the
        /// shared helper with this group's DeviceModelManager and condition.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer? item, IDocViewModel? doc) =>
            _deviceModelDependentIsAssociatedCondition != null && this.IsAssociatedWithDeviceModel(item, doc, DeviceModelManager, _deviceModelDependentIsAssociatedCondition);

        protected override void InitializeDeviceGroupComponents()
        {
            // Both parameters must exist. Without the mask there is nothing to pick rows by, and
            // without the warnings value the rows would have nothing to show, so if either is
            // missing the group gets no components.
            if (DeviceModel.HasParameter<EncoderWarningsParameter>() && DeviceModel.HasParameter<EncoderSupportedWarningsParameter>())
            {
                EncoderSupportedWarningsParameter supportedWarningsParameter = DeviceModel.GetParameter<EncoderSupportedWarningsParameter>();
                EncoderWarningsParameter warningsParameter = DeviceModel.GetParameter<EncoderWarningsParameter>();
                // ForceUpdate runs before Value is read, and the mask is read only this once.
                // Every row decided below therefore depends on the value taken right after that
                // call.
                supportedWarningsParameter.ForceUpdate();
                long supportedWarnings = supportedWarningsParameter.Value;

                // Each block adds a row only when its bit is set in the mask. For example, a mask
                // of 0x0013 yields Frequency, Light control reserve and Battery charge, in that
                // order. Mask bits that no block tests produce no row.
                if ((supportedWarnings & 0x0001) == 0x0001)
                {
                    DeviceGroupTextAndParameterIndicatorViewModel viewModel =
                        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Frequency", warningsParameter));
                    // The predicates split on bit 0x0001, so exactly one state matches any value.
                    // A warnings value of 0x0005 shows this row in the warning color, because bit
                    // 0x0001 is set, and shows the CPU watchdog row the same way, because bit
                    // 0x0004 is set. A value of 0x0004 shows this row as inactive.
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0001) == 0x0000),
                        string.Empty, SignalColors.InActiveColor));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0001) == 0x0001),
                        string.Empty, SignalColors.WarningColor));
                }

                if ((supportedWarnings & 0x0002) == 0x0002)
                {
                    DeviceGroupTextAndParameterIndicatorViewModel viewModel =
                        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Light control reserve", warningsParameter));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0002) == 0x0000),
                        string.Empty, SignalColors.InActiveColor));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0002) == 0x0002),
                        string.Empty, SignalColors.WarningColor));
                }

                if ((supportedWarnings & 0x0004) == 0x0004)
                {
                    DeviceGroupTextAndParameterIndicatorViewModel viewModel =
                        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("CPU watchdog status", warningsParameter));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0004) == 0x0000),
                        string.Empty, SignalColors.InActiveColor));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0004) == 0x0004),
                        string.Empty, SignalColors.WarningColor));
                }

                if ((supportedWarnings & 0x0008) == 0x0008)
                {
                    DeviceGroupTextAndParameterIndicatorViewModel viewModel =
                        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Operating time limit", warningsParameter));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0008) == 0x0000),
                        string.Empty, SignalColors.InActiveColor));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0008) == 0x0008),
                        string.Empty, SignalColors.WarningColor));
                }

                if ((supportedWarnings & 0x0010) == 0x0010)
                {
                    DeviceGroupTextAndParameterIndicatorViewModel viewModel =
                        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Battery charge", warningsParameter));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0010) == 0x0000),
                        string.Empty, SignalColors.InActiveColor));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0010) == 0x0010),
                        string.Empty, SignalColors.WarningColor));
                }

                if ((supportedWarnings & 0x0020) == 0x0020)
                {
                    DeviceGroupTextAndParameterIndicatorViewModel viewModel =
                        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Reference point", warningsParameter));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0020) == 0x0000),
                        string.Empty, SignalColors.InActiveColor));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0020) == 0x0020),
                        string.Empty, SignalColors.WarningColor));
                }

                if ((supportedWarnings & 0x0040) == 0x0040)
                {
                    DeviceGroupTextAndParameterIndicatorViewModel viewModel =
                        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Speed range", warningsParameter));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0040) == 0x0000),
                        string.Empty, SignalColors.InActiveColor));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0040) == 0x0040),
                        string.Empty, SignalColors.WarningColor));
                }

                if ((supportedWarnings & 0x0080) == 0x0080)
                {
                    DeviceGroupTextAndParameterIndicatorViewModel viewModel =
                        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Acceleration range", warningsParameter));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0080) == 0x0000),
                        string.Empty, SignalColors.InActiveColor));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0080) == 0x0080),
                        string.Empty, SignalColors.WarningColor));
                }

                // Bit 0x0100 ends the contiguous run tested from 0x0001 upward. Bits 0x0200
                // through 0x0800, 0x2000 and 0x8000 are never tested in this method.
                if ((supportedWarnings & 0x0100) == 0x0100)
                {
                    DeviceGroupTextAndParameterIndicatorViewModel viewModel =
                        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Jerk range", warningsParameter));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0100) == 0x0000),
                        string.Empty, SignalColors.InActiveColor));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0100) == 0x0100),
                        string.Empty, SignalColors.WarningColor));
                }

                // This block and the next use AlertColor for a set bit, unlike the rows above, so
                // a set bit here shows the alert color within the warnings group. Bit 0x4000 is
                // tested before 0x1000, so the singleturn row comes before the multiturn row.
                if ((supportedWarnings & 0x4000) == 0x4000)
                {
                    DeviceGroupTextAndParameterIndicatorViewModel viewModel =
                        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Singleturn mounting error", warningsParameter));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x4000) == 0x0000),
                        string.Empty, SignalColors.InActiveColor));
                    // With a warnings value of 0x4000 this row shows the alert color, while every
                    // earlier row shows inactive, because none of their bits are set.
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x4000) == 0x4000),
                        string.Empty, SignalColors.AlertColor));
                }

                // A mask of 0x5000 yields two rows, the singleturn row followed by this multiturn
                // row, because the blocks run in this order and not in bit order.
                if ((supportedWarnings & 0x1000) == 0x1000)
                {
                    DeviceGroupTextAndParameterIndicatorViewModel viewModel =
                        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Multiturn mounting error", warningsParameter));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x1000) == 0x0000),
                        string.Empty, SignalColors.InActiveColor));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x1000) == 0x1000),
                        string.Empty, SignalColors.AlertColor));
                }
            }
        }
    }
}
