/*
 * Builds the short-circuit diagnosis group for diagnosis documents. The base view model supplies
 * DeviceModel and calls InitializeDeviceGroupComponents, which picks a layout from the device
 * model's runtime type. It then adds eight state indicator rows, each bound to boolean
 * short-circuit parameters. Row labels come from the two private text helpers, so port X0 pairs
 * with channel CH00 and, on the two-column layout, also with CH10.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Plugins.Sensors.H501xx.Base;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Diagnosis;
using Ralrarex.Plugins.Sensors.H501xx.Groups.RightPane.OneColumnState;
using Ralrarex.Plugins.Sensors.H501xx.Groups.RightPane.TwoColumnState;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.H501xx.Groups.RightPane
{
    /// <summary>
    /// The manager is only passed to the base constructor; the type argument limits DeviceModel to
    /// H501xx device models.
    /// </summary>
    public class DigitalOutputDiagnosisGroupViewModel(IDeviceModelManager deviceModelManager)
        : DeviceGroupBaseViewModel<H501xxDeviceModelBase>(deviceModelManager)
    {
        #region Properties

        public override string DisplayName => GroupTitles.ShortCircuitDetection;

        public override bool IsOnAlternativePane => true;

        /// <inheritdoc />
        public override int SortingIndex => 3;

        #endregion

        #region Functions

        /// <summary>
        /// The item argument is ignored; association depends only on the document being a diagnosis
        /// document view model, so the group matches every item inside such a document and none
        /// elsewhere.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DiagnosisDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // This label is passed only to the first row of either layout; every later row gets
            // null labels instead.
            const string pin4 = "Pin 4";

            // The twelve-variant check runs first, so a model matching it never reaches the
            // eight-variant branch; a model matching neither type gets no components at all.
            if (DeviceModel is H501xxDeviceModelMvp12Base)
            {
                const string pin2 = "Pin 2";

                // pin4Parameter carries over between rows: it starts as parameter 2, and each
                // later row replaces it only when the device has the matching even-numbered
                // parameter. Example: with parameters 4 and 8 present but 6 missing, rows X1 and
                // X2 both show parameter 4, and X3 shows parameter 8.
                IBooleanParameter pin4Parameter = DeviceModel.GetParameter<ShortCircuitDetectionParameter2>();
                // Row X0 pairs parameter 1 with the carried second-column parameter and is the
                // only row given pin labels; its channels are CH00 and CH10, the second channel
                // being the first plus ten on every row.
                AddComponent(new DeviceGroupTwoColumnBooleanStateIndicatorViewModel(
                    GetStateText(0), GetChannelText(0), GetChannelText(10),
                    DeviceModel.GetParameter<ShortCircuitDetectionParameter1>(), pin4Parameter, pin4, pin2));

                // Only when present does parameter 4 replace the carried value; otherwise row X1
                // shows parameter 2 again, so these steps must keep their row order.
                if (DeviceModel.HasParameter<IShortCircuitDetectionParameter4>())
                {
                    pin4Parameter = DeviceModel.GetParameter<ShortCircuitDetectionParameter4>();
                }

                // From here on each row passes null for both labels, and its first column is the
                // next odd-numbered parameter, 3 through 15.
                AddComponent(new DeviceGroupTwoColumnBooleanStateIndicatorViewModel(
                    GetStateText(1), GetChannelText(1), GetChannelText(11),
                    DeviceModel.GetParameter<ShortCircuitDetectionParameter3>(), pin4Parameter,
                    null, null));

                if (DeviceModel.HasParameter<IShortCircuitDetectionParameter6>())
                {
                    pin4Parameter = DeviceModel.GetParameter<ShortCircuitDetectionParameter6>();
                }

                AddComponent(new DeviceGroupTwoColumnBooleanStateIndicatorViewModel(
                    GetStateText(2), GetChannelText(2), GetChannelText(12),
                    DeviceModel.GetParameter<ShortCircuitDetectionParameter5>(), pin4Parameter,
                    null, null));

                if (DeviceModel.HasParameter<IShortCircuitDetectionParameter8>())
                {
                    pin4Parameter = DeviceModel.GetParameter<ShortCircuitDetectionParameter8>();
                }

                AddComponent(new DeviceGroupTwoColumnBooleanStateIndicatorViewModel(
                    GetStateText(3), GetChannelText(3), GetChannelText(13),
                    DeviceModel.GetParameter<ShortCircuitDetectionParameter7>(), pin4Parameter,
                    null, null));

                if (DeviceModel.HasParameter<IShortCircuitDetectionParameter10>())
                {
                    pin4Parameter = DeviceModel.GetParameter<ShortCircuitDetectionParameter10>();
                }

                AddComponent(new DeviceGroupTwoColumnBooleanStateIndicatorViewModel(
                    GetStateText(4), GetChannelText(4), GetChannelText(14),
                    DeviceModel.GetParameter<ShortCircuitDetectionParameter9>(), pin4Parameter,
                    null, null));

                if (DeviceModel.HasParameter<IShortCircuitDetectionParameter12>())
                {
                    pin4Parameter = DeviceModel.GetParameter<ShortCircuitDetectionParameter12>();
                }

                AddComponent(new DeviceGroupTwoColumnBooleanStateIndicatorViewModel(
                    GetStateText(5), GetChannelText(5), GetChannelText(15),
                    DeviceModel.GetParameter<ShortCircuitDetectionParameter11>(), pin4Parameter,
                    null, null));

                if (DeviceModel.HasParameter<IShortCircuitDetectionParameter14>())
                {
                    pin4Parameter = DeviceModel.GetParameter<ShortCircuitDetectionParameter14>();
                }

                AddComponent(new DeviceGroupTwoColumnBooleanStateIndicatorViewModel(
                    GetStateText(6), GetChannelText(6), GetChannelText(16),
                    DeviceModel.GetParameter<ShortCircuitDetectionParameter13>(), pin4Parameter,
                    null, null));

                if (DeviceModel.HasParameter<IShortCircuitDetectionParameter16>())
                {
                    pin4Parameter = DeviceModel.GetParameter<ShortCircuitDetectionParameter16>();
                }

                AddComponent(new DeviceGroupTwoColumnBooleanStateIndicatorViewModel(
                    GetStateText(7), GetChannelText(7), GetChannelText(17),
                    DeviceModel.GetParameter<ShortCircuitDetectionParameter15>(), pin4Parameter,
                    null, null));
            }
            else if (DeviceModel is H501xxDeviceModelMvp8Base)
            {
                // One-column rows bind only the odd-numbered parameters 1 to 15, one per port X0
                // to X7, with no second column and no presence checks.
                AddComponent(new DeviceGroupOneColumnBooleanStateIndicatorViewModel(GetStateText(0),
                    GetChannelText(0),
                    DeviceModel.GetParameter<ShortCircuitDetectionParameter1>(), pin4));
                AddComponent(new DeviceGroupOneColumnBooleanStateIndicatorViewModel(GetStateText(1),
                    GetChannelText(1),
                    DeviceModel.GetParameter<ShortCircuitDetectionParameter3>(), null));
                AddComponent(new DeviceGroupOneColumnBooleanStateIndicatorViewModel(GetStateText(2),
                    GetChannelText(2),
                    DeviceModel.GetParameter<ShortCircuitDetectionParameter5>(), null));
                AddComponent(new DeviceGroupOneColumnBooleanStateIndicatorViewModel(GetStateText(3),
                    GetChannelText(3),
                    DeviceModel.GetParameter<ShortCircuitDetectionParameter7>(), null));
                AddComponent(new DeviceGroupOneColumnBooleanStateIndicatorViewModel(GetStateText(4),
                    GetChannelText(4),
                    DeviceModel.GetParameter<ShortCircuitDetectionParameter9>(), null));
                AddComponent(new DeviceGroupOneColumnBooleanStateIndicatorViewModel(GetStateText(5),
                    GetChannelText(5),
                    DeviceModel.GetParameter<ShortCircuitDetectionParameter11>(), null));
                AddComponent(new DeviceGroupOneColumnBooleanStateIndicatorViewModel(GetStateText(6),
                    GetChannelText(6),
                    DeviceModel.GetParameter<ShortCircuitDetectionParameter13>(), null));
                AddComponent(new DeviceGroupOneColumnBooleanStateIndicatorViewModel(GetStateText(7),
                    GetChannelText(7),
                    DeviceModel.GetParameter<ShortCircuitDetectionParameter15>(), null));
            }
        }

        /// <summary>
        /// Builds the port label with its colon and trailing space, e.g. portNr 3 gives "X3: ".
        /// </summary>
        private string GetStateText(int portNr)
        {
            return $"X{portNr}: ";
        }

        /// <summary>
        /// D2 pads to at least two digits: 7 gives "CH07" and 17 gives "CH17"; a value of 100 or
        /// more would give three digits.
        /// </summary>
        private string GetChannelText(int channelNr)
        {
            return $"CH{channelNr:D2}";
        }

        #endregion
    }
}
