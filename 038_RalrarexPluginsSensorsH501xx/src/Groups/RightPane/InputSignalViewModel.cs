/*
 * Builds the digital-input display group, which has one state-indicator row for each of eight
 * input ports, X0 to X7. The rows take their port state signals from the device model. The model's
 * type picks the layout. An H501xxDeviceModelMvp12Base gets two-column rows that pair each port's
 * Pin 4 signal with its Pin 2 signal. An H501xxDeviceModelMvp8Base gets one-column rows with the
 * Pin 4 signal alone, and any other model gets no rows. Each row has two states, 0 in the inactive
 * color and 1 in the active color, and is labelled by two small text helpers.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input;
using Ralrarex.Plugins.Sensors.H501xx.Base;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Diagnosis;
using Ralrarex.Plugins.Sensors.H501xx.Groups.RightPane.OneColumnState;
using Ralrarex.Plugins.Sensors.H501xx.Groups.RightPane.TwoColumnState;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Plugins.Sensors.H501xx.Groups.RightPane
{
    /// <summary>
    /// Display group for the digital inputs, bound through the generic base to a device model of
    /// type H501xxDeviceModelBase. Its rows are created in InitializeDeviceGroupComponents, not in
    /// the constructor.
    /// </summary>
    public class InputSignalViewModel : DeviceGroupBaseViewModel<H501xxDeviceModelBase>
    {
        /// <summary>
        /// Only passes the manager to the base class; this class adds no rows here.
        /// </summary>
        public InputSignalViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.DigitalInput;

        /// <summary>
        /// Fixed sort position of this group; changing it moves the group relative to groups with
        /// other indices.
        /// </summary>
        public override int SortingIndex => 2;

        /// <summary>
        /// Always true, so this group is placed on the alternative pane.
        /// </summary>
        public override bool IsOnAlternativePane => true;

        /// <summary>
        /// The item argument is not used. The result depends only on doc: true when it is a
        /// HubSimulatorDocBaseViewModel or a DiagnosisDocViewModel (subclasses included, since "is"
        /// matches derived types), and false for any other document or for null.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        {
            return doc is HubSimulatorDocBaseViewModel || doc is DiagnosisDocViewModel;
        }

        /// <summary>
        /// Adds one row per input port in port order, X0 first and X7 last, so the rows appear in
        /// the group in that order. All eight Pin 4 signals are fetched up front because both
        /// layouts use them. The Pin 2 signals are fetched only inside the two-column branch, the
        /// only layout that shows them.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            // Header label for the Pin 4 column; only the first row receives it, so it is supplied
            // once for the whole list.
            var connectionPinText = "Pin 4";

            // The eight interface types differ only in their port number, and GetSignal selects
            // the port by type. Each stateIndicatorN must therefore stay paired with
            // GetStateText(N) and GetChannelText(N) in the rows below.
            var stateIndicator0 = DeviceModel.GetSignal<IInputPort0P4Signal>();
            var stateIndicator1 = DeviceModel.GetSignal<IInputPort1P4Signal>();
            var stateIndicator2 = DeviceModel.GetSignal<IInputPort2P4Signal>();
            var stateIndicator3 = DeviceModel.GetSignal<IInputPort3P4Signal>();
            var stateIndicator4 = DeviceModel.GetSignal<IInputPort4P4Signal>();
            var stateIndicator5 = DeviceModel.GetSignal<IInputPort5P4Signal>();
            var stateIndicator6 = DeviceModel.GetSignal<IInputPort6P4Signal>();
            var stateIndicator7 = DeviceModel.GetSignal<IInputPort7P4Signal>();

            // Mvp12 is tested before Mvp8, so a model matching both types gets the two-column
            // layout. A model matching neither skips both branches, and the group stays empty even
            // though the signals above were fetched.
            if (DeviceModel is H501xxDeviceModelMvp12Base)
            {
                // Header label for the second column, passed together with connectionPinText on
                // the first row only.
                var connectionPinText2 = "Pin 2";

                // Row for port 0, with the Pin 4 signal in the left column labelled CH00 and the
                // Pin 2 signal in the right column labelled CH10. The right channel number is the
                // port number plus 10; for example, port 3 uses GetChannelText(13), which gives
                // "CH13". Only this row gets the two pin headers, and the later rows are built
                // without header arguments. AddComponent returns the row it added, so States can
                // be filled in afterwards.
                var indicator0 = AddComponent(new DeviceGroupTwoColumnStateIndicatorViewModel(GetStateText(0),
                                                                                               GetChannelText(0),
                                                                                               GetChannelText(10),
                                                                                               stateIndicator0,
                                                                                               DeviceModel.GetSignal<IInputPort0P2Signal>(),
                                                                                               connectionPinText,
                                                                                               connectionPinText2));
                // Value 0 maps to the inactive color and 1 to the active color. The labels are
                // empty, so only the color tells the two states apart. Every row in both branches
                // adds this same pair, so changing the colors means editing all sixteen rows.
                indicator0.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                indicator0.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

                // Port 1 uses CH01 for Pin 4 and CH11 for Pin 2, with no header arguments, like
                // every row after the first.
                var indicator1 = AddComponent(new DeviceGroupTwoColumnStateIndicatorViewModel(GetStateText(1),
                                                                                               GetChannelText(1),
                                                                                               GetChannelText(11),
                                                                                               stateIndicator1,
                                                                                               DeviceModel.GetSignal<IInputPort1P2Signal>()));
                // Each row gets its own newly created state objects; no state instance is shared
                // between rows.
                indicator1.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                indicator1.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

                var indicator2 = AddComponent(new DeviceGroupTwoColumnStateIndicatorViewModel(GetStateText(2),
                                                                                               GetChannelText(2),
                                                                                               GetChannelText(12),
                                                                                               stateIndicator2,
                                                                                               DeviceModel.GetSignal<IInputPort2P2Signal>()));
                indicator2.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                indicator2.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

                var indicator3 = AddComponent(new DeviceGroupTwoColumnStateIndicatorViewModel(GetStateText(3),
                                                                                               GetChannelText(3),
                                                                                               GetChannelText(13),
                                                                                               stateIndicator3,
                                                                                               DeviceModel.GetSignal<IInputPort3P2Signal>()));
                indicator3.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                indicator3.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

                var indicator4 = AddComponent(new DeviceGroupTwoColumnStateIndicatorViewModel(GetStateText(4),
                                                                                               GetChannelText(4),
                                                                                               GetChannelText(14),
                                                                                               stateIndicator4,
                                                                                               DeviceModel.GetSignal<IInputPort4P2Signal>()));
                indicator4.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                indicator4.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

                var indicator5 = AddComponent(new DeviceGroupTwoColumnStateIndicatorViewModel(GetStateText(5),
                                                                                               GetChannelText(5),
                                                                                               GetChannelText(15),
                                                                                               stateIndicator5,
                                                                                               DeviceModel.GetSignal<IInputPort5P2Signal>()));
                indicator5.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                indicator5.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

                var indicator6 = AddComponent(new DeviceGroupTwoColumnStateIndicatorViewModel(GetStateText(6),
                                                                                               GetChannelText(6),
                                                                                               GetChannelText(16),
                                                                                               stateIndicator6,
                                                                                               DeviceModel.GetSignal<IInputPort6P2Signal>()));
                indicator6.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                indicator6.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

                // Port 7 is the last row and uses channels CH07 and CH17.
                var indicator7 = AddComponent(new DeviceGroupTwoColumnStateIndicatorViewModel(GetStateText(7),
                                                                                               GetChannelText(7),
                                                                                               GetChannelText(17),
                                                                                               stateIndicator7,
                                                                                               DeviceModel.GetSignal<IInputPort7P2Signal>()));
                indicator7.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                indicator7.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
            }
            else if (DeviceModel is H501xxDeviceModelMvp8Base)
            {
                // Inputs for Pin 4
                var indicator0 = AddComponent(new DeviceGroupOneColumnStateIndicatorViewModel(GetStateText(0),
                                                                                               GetChannelText(0),
                                                                                               stateIndicator0,
                                                                                               connectionPinText));
                // In this branch each row holds only the Pin 4 signal in a single column labelled
                // CH00 to CH07. The first row above is the only one given connectionPinText as its
                // header. It uses the same 0 inactive / 1 active pair as the two-column rows.
                indicator0.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                indicator0.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

                // Rows after the first pass string.Empty as their header, so the Pin 4 label is
                // supplied only once.
                var indicator1 = AddComponent(new DeviceGroupOneColumnStateIndicatorViewModel(GetStateText(1),
                                                                                               GetChannelText(1),
                                                                                               stateIndicator1,
                                                                                               string.Empty));
                indicator1.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                indicator1.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

                var indicator2 = AddComponent(new DeviceGroupOneColumnStateIndicatorViewModel(GetStateText(2),
                                                                                               GetChannelText(2),
                                                                                               stateIndicator2,
                                                                                               string.Empty));
                indicator2.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                indicator2.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

                var indicator3 = AddComponent(new DeviceGroupOneColumnStateIndicatorViewModel(GetStateText(3),
                                                                                               GetChannelText(3),
                                                                                               stateIndicator3,
                                                                                               string.Empty));
                indicator3.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                indicator3.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

                var indicator4 = AddComponent(new DeviceGroupOneColumnStateIndicatorViewModel(GetStateText(4),
                                                                                               GetChannelText(4),
                                                                                               stateIndicator4,
                                                                                               string.Empty));
                indicator4.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                indicator4.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

                var indicator5 = AddComponent(new DeviceGroupOneColumnStateIndicatorViewModel(GetStateText(5),
                                                                                               GetChannelText(5),
                                                                                               stateIndicator5,
                                                                                               string.Empty));
                indicator5.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                indicator5.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

                var indicator6 = AddComponent(new DeviceGroupOneColumnStateIndicatorViewModel(GetStateText(6),
                                                                                               GetChannelText(6),
                                                                                               stateIndicator6,
                                                                                               string.Empty));
                indicator6.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                indicator6.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

                var indicator7 = AddComponent(new DeviceGroupOneColumnStateIndicatorViewModel(GetStateText(7),
                                                                                               GetChannelText(7),
                                                                                               stateIndicator7,
                                                                                               string.Empty));
                indicator7.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                indicator7.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
            }
        }

        /// <summary>
        /// Builds the row label from the port number; for example, 5 gives "X5: " with a trailing
        /// colon and space. The caller passes values 0 to 7.
        /// </summary>
        private string GetStateText(int portNr)
        {
            return $"X{portNr}: ";
        }

        /// <summary>
        /// The D2 format pads the channel number to at least two digits: 4 gives "CH04" and 14
        /// gives "CH14". A number of 100 or more keeps all its digits, e.g. "CH100".
        /// </summary>
        private string GetChannelText(int channelNr)
        {
            return $"CH{channelNr:D2}";
        }
    }
}
