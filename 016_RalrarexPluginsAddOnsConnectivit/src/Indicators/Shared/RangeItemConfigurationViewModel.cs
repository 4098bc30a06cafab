using System.Collections.Generic;
using System.Windows.Media;
using Ralrarex.Common.Persistance;
using Ralrarex.Common.ViewModels;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    /// <summary>
    ///   Holds the configuration for one range.
    /// </summary>
    public class RangeItemConfigurationViewModel : PropertyChangedBase, IHavePersistentData
    {
        private static readonly BrushConverter BrushConverter = new BrushConverter();

        private readonly ICollection<SolidColorBrush> _availableBrushes;
        private readonly RangeItemConfigurationData _data;

        public RangeItemConfigurationViewModel()
        {
            // Parameterless form for designers and serializers; no brush list is attached, so
            // ColorBrush cannot match a standard brush.
            _data = new RangeItemConfigurationData {ViewModelType = typeof(RangeItemConfigurationViewModel).FullName};
        }

        public RangeItemConfigurationViewModel(RangeItemConfigurationData data,
            ICollection<SolidColorBrush> availableBrushes)
        {
            if (data == null)
            {
                // A null data object is replaced with a transparent default range, so the
                // accessors never see null.
                data = new RangeItemConfigurationData
                    {ViewModelType = typeof(RangeItemConfigurationViewModel).FullName};
            }

            _data = data;
            _availableBrushes = availableBrushes;
        }

        public int Index
        {
            get => _data.Index;
            set => Set(ref _data.Index, value);
        }

        public double StartValue
        {
            get => _data.StartValue;
            set => Set(ref _data.StartValue, value);
        }

        public double EndValue
        {
            get => _data.EndValue;
            set => Set(ref _data.EndValue, value);
        }

        /// <summary>
        ///   Get / set the brush describing the color
        /// </summary>
        /// <value>The color brush.</value>
        public Brush ColorBrush
        {
            // Parses the stored string on every read and swaps in an equal brush from the
            // available list when there is one, so a selector can match the instance by reference.
            get => ((Brush)BrushConverter.ConvertFromString(_data.ColorBrush)).TrySelectEqualBrush(_availableBrushes);
            // Stored as a string so it serializes; the comparison in Set works on the string, not
            // on the brush instance.
            set => Set(ref _data.ColorBrush, BrushConverter.ConvertToString(value));
        }

        /// <summary>
        ///   Indicator setting must be in sync with the actual set number of ranges. The
        ///   numbers of activated ranges is normally 3 or 5.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        ///   Gets the persistent data.
        /// </summary>
        public PersistentData GetPersistentData()
        {
            // Returns the live container, not a copy; later edits change what was returned.
            return _data;
        }
    }
}
