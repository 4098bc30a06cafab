/*
 * Builds the encoder alarms panel for a device model. When the device has both a supported-alarms
 * mask and an alarms value, it creates one indicator row for each supported bit, and every row is
 * bound to the same alarms parameter. Each row carries two states keyed on its own bit: a cleared
 * bit shows the inactive color and a set bit shows the alert color. The constructor sets the
 * sorting index and the optional help tip, and InitializeDeviceGroupComponents builds the rows.
 * IsGroupAssociatedWith uses the injected condition to decide whether the group applies to a
 * selected item.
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
using System.Text;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates
{
    public sealed class EncoderAlarmsGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
    {
        /// <summary>
        /// The constructor stores this without checking for null, and a null value makes
        /// IsGroupAssociatedWith return false for every item.
        /// </summary>
        private readonly DeviceModelDependentIsAssociatedCondition _deviceModelDependentIsAssociatedCondition;
        public EncoderAlarmsGroupViewModel(
            IDeviceModelManager deviceModelManager,
            DeviceModelDependentIsAssociatedCondition deviceModelDependentIsAssociatedCondition,
            IHelpTipServiceAllocator helpTipServiceAllocator,
            string? helpId = null,
            int sortingIndex = 1)
            : base(deviceModelManager)
        {
            _deviceModelDependentIsAssociatedCondition = deviceModelDependentIsAssociatedCondition;
            // The sortingIndex parameter defaults to 1, so groups built without an explicit index
            // share that value.
            SortingIndex = sortingIndex;
            // A null or empty helpId leaves the group without a help tip. The ! only silences
            // nullable analysis, which cannot see the check done by the extension method.
            if (!helpId.IsNullOrEmpty())
            {
                helpTipServiceAllocator.Assign(this, helpId!);
            }
        }

        public override string DisplayName => GroupTitles.EncoderAlarms;

        public override bool IsOnAlternativePane => true;

        /// <summary>
        /// Returns false at once when no condition was supplied. Otherwise it hands the item, the
        /// document, this group's manager and its condition to the shared association helper.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer? item, IDocViewModel? doc) =>
            _deviceModelDependentIsAssociatedCondition != null && this.IsAssociatedWithDeviceModel(item, doc, DeviceModelManager, _deviceModelDependentIsAssociatedCondition);

        protected override void InitializeDeviceGroupComponents()
        {
            // Both parameters are required: the mask decides which rows exist and the alarms value
            // feeds them. If either is missing, no component is added and the group stays empty.
            if (DeviceModel.HasParameter<EncoderAlarmsParameter>() && DeviceModel.HasParameter<EncoderSupportedAlarmsParameter>())
            {
                EncoderSupportedAlarmsParameter supportedAlarmsParameter = DeviceModel.GetParameter<EncoderSupportedAlarmsParameter>();
                EncoderAlarmsParameter alarmsParameter = DeviceModel.GetParameter<EncoderAlarmsParameter>();
                // ForceUpdate is called before Value is read, so the mask used below is taken
                // after that call. It is read once, and every row decision in this method rests on
                // that single reading.
                supportedAlarmsParameter.ForceUpdate();
                long supportedAlarms = supportedAlarmsParameter.Value;

                // Each block tests one mask bit and adds a row only when that bit is set. For
                // example, a mask of 0x3001 yields three rows: Position alarm, Data Not Valid
                // Encoder A and Data Not Valid Encoder B. Rows are added in block order.
                if ((supportedAlarms & 0x0001) == 0x0001)
                {
                    DeviceGroupTextAndParameterIndicatorViewModel viewModel =
                        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Position alarm", alarmsParameter));
                    // The two predicates are complementary on bit 0x0001, so exactly one state
                    // matches any value. With an alarms value of 0x1001 this row shows the alert
                    // color, and with 0x1000 it shows the inactive color. Both states carry empty
                    // text.
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0001) == 0x0000),
                        string.Empty, SignalColors.InActiveColor));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0001) == 0x0001),
                        string.Empty, SignalColors.AlertColor));
                }

                if ((supportedAlarms & 0x0002) == 0x0002)
                {
                    DeviceGroupTextAndParameterIndicatorViewModel viewModel =
                        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Commissioning diagnostic state", alarmsParameter));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0002) == 0x0000),
                        string.Empty, SignalColors.InActiveColor));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x0002) == 0x0002),
                        string.Empty, SignalColors.AlertColor));
                }

                // Bits 0x0004 through 0x0800 are not tested, so no row is built for them even when
                // the mask has them set.
                if ((supportedAlarms & 0x1000) == 0x1000)
                {
                    DeviceGroupTextAndParameterIndicatorViewModel viewModel =
                        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Data Not Valid Encoder A", alarmsParameter));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x1000) == 0x0000),
                        string.Empty, SignalColors.InActiveColor));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x1000) == 0x1000),
                        string.Empty, SignalColors.AlertColor));
                }

                if ((supportedAlarms & 0x2000) == 0x2000)
                {
                    DeviceGroupTextAndParameterIndicatorViewModel viewModel =
                        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Data Not Valid Encoder B", alarmsParameter));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x2000) == 0x0000),
                        string.Empty, SignalColors.InActiveColor));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x2000) == 0x2000),
                        string.Empty, SignalColors.AlertColor));
                }

                if ((supportedAlarms & 0x4000) == 0x4000)
                {
                    DeviceGroupTextAndParameterIndicatorViewModel viewModel =
                        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Difference Monitoring", alarmsParameter));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x4000) == 0x0000),
                        string.Empty, SignalColors.InActiveColor));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x4000) == 0x4000),
                        string.Empty, SignalColors.AlertColor));
                }

                // Bit 0x8000 is the highest bit this method inspects, and it follows the same
                // two-state pattern.
                if ((supportedAlarms & 0x8000) == 0x8000)
                {
                    DeviceGroupTextAndParameterIndicatorViewModel viewModel =
                        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("M3", alarmsParameter));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x8000) == 0x0000),
                        string.Empty, SignalColors.InActiveColor));
                    viewModel.States.Add(new StateIndicatorState<int>(
                        i => ((i & 0x8000) == 0x8000),
                        string.Empty, SignalColors.AlertColor));
                }
            }
        }
    }
}
