/*
 * Keeps one category's device types sorted by display name and exposes those matching a free-text
 * filter as a bindable collection. DeviceTypes stays empty until FilterText is first set, and each
 * set clears it and refills it from the sorted master list.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    public class CategorizedDeviceListViewModel: PropertyChangedBase
    {
        private readonly IList<DeviceTypeViewModel> _deviceTypes;
        private string _filterText = string.Empty;

        public RangeObservableCollection<DeviceTypeViewModel> DeviceTypes { get; } =
            new RangeObservableCollection<DeviceTypeViewModel>();

        public CategorizedDeviceListViewModel(string category, IEnumerable<DeviceTypeViewModel> deviceTypes)
        {
            // Sorted once here, so every filtered result keeps display-name order; the master list
            // is only read afterwards.
            _deviceTypes = deviceTypes.OrderBy(d => d.DisplayName).ToList();
            Category = category;
        }

        public bool HasHeader => !string.IsNullOrEmpty(Category);
        public bool HasHelp => false;

        /// <summary>
        /// Category of device types, e.g. sensors, actuators, etc.
        /// </summary>
        public string Category { get; }

        /// <summary>
        /// Filter text applied to Display Names and Vendors to filter device types shown
        /// </summary>
        public string FilterText
        {
            get => _filterText;
            set
            {
                _filterText = value;
                DeviceTypes.Clear();
                DeviceTypes.AddRange(FilterDeviceTypes(_filterText));
            }
        }

        /// <summary>
        /// Simple filter text matching logic
        /// </summary>
        private IEnumerable<DeviceTypeViewModel> FilterDeviceTypes(string filter)
        {
            // An empty filter yields no parts and falls through to the whole-text match, where
            // Contains of an empty string is true, so every device type is shown.
            var parts = filter.Split(new[] {" "}, System.StringSplitOptions.RemoveEmptyEntries);
            
            // A single word matches case-insensitively against either the display name or the
            // vendor.
            if (parts.Length == 1)
            {
                return _deviceTypes.Where(d =>
                    d.DisplayName.ToLower().Contains(parts[0].ToLower()) ||
                    d.Vendor.ToLower().Contains(parts[0].ToLower()));
            }
            
            // Two words are read as vendor then name: "abc temp" keeps types whose vendor contains
            // "abc" and whose display name contains "temp". Three or more words fall through, and
            // the whole text must then appear in the name or the vendor.
            if (parts.Length == 2)
            {
                return _deviceTypes.Where(d =>
                    d.DisplayName.ToLower().Contains(parts[1].ToLower()) &&
                    d.Vendor.ToLower().Contains(parts[0].ToLower()));
            }

            // Match entire filter text
            return _deviceTypes.Where(d =>
                d.DisplayName.ToLower().Contains(filter.ToLower()) ||
                d.Vendor.ToLower().Contains(filter.ToLower()));
        }
    }
}
