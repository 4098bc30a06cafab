/*
 * Builds and persists a colour-range editor setting in which each numeric interval is drawn with a
 * brush. A new editor builds default data with 3 or 5 ranges. A restored editor reuses data it is
 * given; the base class's Create passes that data by reflection to a constructor taking
 * (IDashboardColors, data). Either way, Init wraps each stored range in a
 * RangeItemConfigurationViewModel. Edits through those wrappers write straight into the shared
 * RangeItemConfigurationData objects. GetPersistentData then stamps the runtime type and gathers
 * the items back into Data.
 */
using System;
using System.Linq;
using System.Windows.Media;
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    /// <summary>
    ///   Base view mode for Colored indicators which can have physical value
    ///   dependent color ranges specified. There are different editors
    ///   available which exhibit these properties. The base view model
    ///   collects/parses the common UI elements and settings.
    /// </summary>
    public abstract class RangeEditorViewModel : RangeEditorViewModelBase
    {
        /// <summary>
        /// One static converter turns brushes into the strings stored in ColorBrush and is shared
        /// by every instance.
        /// </summary>
        private static readonly BrushConverter BrushConverter = new BrushConverter();

        /// <summary>
        /// Data is the live persisted object: FillMode writes into it directly, and Init hands its
        /// range entries to the item view models.
        /// </summary>
        protected readonly RangeEditorData Data;
        private PropertyChangedDistributor _pcd;

        /// <summary>
        ///   Initializes the view model and creates up a new settings container with a
        ///   default range configuration.
        /// </summary>
        /// <param name="numberOfRanges">
        ///   The number of range configuration items to create, must be either 3 or 5.
        /// </param>
        protected RangeEditorViewModel(IDashboardColors dashboardColors, int numberOfRanges) : base(dashboardColors)
        {
            // The base constructor has already run, so DashboardColors must be non-null here,
            // because CreateData reads its brushes.
            Data = CreateData(numberOfRanges);
            Init();
        }

        protected RangeEditorViewModel(IDashboardColors dashboardColors, RangeEditorData data) : base(dashboardColors)
        {
            // The Data.Ranges of restored data must be non-null, because Init enumerates it.
            Data = data ?? throw new ArgumentNullException(nameof(data));
            Init();
        }

        public string FillMode
        {
            get => Data.FillMode;
            // Set only notifies when the value really changes, so OnFillModeChanged is not called
            // for repeated identical values.
            set => Set(ref Data.FillMode, value);
        }

        public override void Dispose()
        {
            // Disposing the distributor first detaches the FillMode handler before the base
            // cleanup runs.
            _pcd?.Dispose();
            base.Dispose();
        }

        public override PersistentData GetPersistentData()
        {
            // CreateData stamps the abstract base type name, so this overwrite with the concrete
            // runtime type is what lets Create rebuild the right subclass.
            Data.ViewModelType = GetType().FullName;
            // Each item returns its own RangeItemConfigurationData, so the cast holds and the
            // array holds the same objects the items edit.
            Data.Ranges = Ranges.Select(x => (RangeItemConfigurationData) x.GetPersistentData()).ToArray();
            return Data;
        }

        protected virtual void OnFillModeChanged()
        {
        }

        private RangeEditorData CreateData(int numberOfRanges)
        {
            var res = new RangeEditorData
            {
                ViewModelType = typeof(RangeEditorViewModel).FullName,
                NumRanges = numberOfRanges
            };
            // Five slots are always allocated whatever the count, so a 3-range setup keeps two
            // spare entries that can be activated later without reshaping the array.
            var ranges = new RangeItemConfigurationData[5];
            switch (numberOfRanges)
            {
                // The three ranges meet end to start: red 0 to 25, yellow 25 to 50, green 50 to
                // 100. Slots 3 and 4 are zero-width transparent placeholders.
                case 3:
                    ranges[0] = new RangeItemConfigurationData
                    {
                        Index = 0,
                        StartValue = 0.0,
                        EndValue = 25.0,
                        ColorBrush = BrushConverter.ConvertToString(DashboardColors.RedBrush)
                    };
                    ranges[1] = new RangeItemConfigurationData
                    {
                        Index = 1,
                        StartValue = 25.0,
                        EndValue = 50.0,
                        ColorBrush = BrushConverter.ConvertToString(DashboardColors.YellowBrush)
                    };
                    ranges[2] = new RangeItemConfigurationData
                    {
                        Index = 2,
                        StartValue = 50.0,
                        EndValue = 100.0,
                        ColorBrush = BrushConverter.ConvertToString(DashboardColors.GreenBrush)
                    };
                    ranges[3] = new RangeItemConfigurationData
                        {Index = 3, StartValue = 0.0, EndValue = 0.0, ColorBrush = BrushConverter.ConvertToString(Brushes.Transparent)};
                    ranges[4] = new RangeItemConfigurationData
                        {Index = 4, StartValue = 0.0, EndValue = 0.0, ColorBrush = BrushConverter.ConvertToString(Brushes.Transparent)};
                    break;
                // The five ranges are symmetric about the middle: red 0 to 10, yellow 10 to 25,
                // green 25 to 75, yellow 75 to 90 and red 90 to 100.
                case 5:
                    ranges[0] = new RangeItemConfigurationData
                    {
                        Index = 0,
                        StartValue = 0.0,
                        EndValue = 10.0,
                        ColorBrush = BrushConverter.ConvertToString(DashboardColors.RedBrush)
                    };
                    ranges[1] = new RangeItemConfigurationData
                    {
                        Index = 1,
                        StartValue = 10.0,
                        EndValue = 25.0,
                        ColorBrush = BrushConverter.ConvertToString(DashboardColors.YellowBrush)
                    };
                    ranges[2] = new RangeItemConfigurationData
                    {
                        Index = 2,
                        StartValue = 25.0,
                        EndValue = 75.0,
                        ColorBrush = BrushConverter.ConvertToString(DashboardColors.GreenBrush)
                    };
                    ranges[3] = new RangeItemConfigurationData
                    {
                        Index = 3,
                        StartValue = 75.0,
                        EndValue = 90.0,
                        ColorBrush = BrushConverter.ConvertToString(DashboardColors.YellowBrush)
                    };
                    ranges[4] = new RangeItemConfigurationData
                    {
                        Index = 4,
                        StartValue = 90.0,
                        EndValue = 100.0,
                        ColorBrush = BrushConverter.ConvertToString(DashboardColors.RedBrush)
                    };
                    break;
                // Any other count throws before Data is assigned, so construction fails outright.
                default:
                    throw new ArgumentOutOfRangeException(nameof(numberOfRanges),
                        "Number of ranges must be 3 or 5.");
            }

            res.Ranges = ranges;
            return res;
        }

        private void Init()
        {
            // AvailableBrushes was set by the base constructor only when colours were given, so
            // items built without colours receive null.
            Ranges = Data.Ranges.Select(x => new RangeItemConfigurationViewModel(x, AvailableBrushes)).ToArray();
            _pcd = new PropertyChangedDistributor(this);
            // Registers OnFillModeChanged against FillMode change notifications, so subclasses can
            // react by overriding it.
            _pcd.Add(nameof(FillMode), OnFillModeChanged);
        }
    }
}
