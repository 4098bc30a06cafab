using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.Devices;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// A tile source on an item of a device's parameter table (a parameter, a button or a menu with
    /// its items). Its branch is the menu path above it; it is active while its item is visible.
    /// </summary>
    public class ParameterContentSource : TileContentSourceBase, IParameterContentSource, IDisposable
    {
        public ParameterContentSource(IItemViewModel tableItem, string id, string fullName, ICyclicUpdateSwitch cyclicUpdateSwitch, ISensor sensor)
        {
            TableItem = tableItem ?? throw new ArgumentNullException(nameof(tableItem));
            CyclicUpdateSwitch = cyclicUpdateSwitch;
            Sensor = sensor;
            Id = id;
            FullName = fullName;
            Name = tableItem.Name;
            Description = (tableItem as IParameterViewModel)?.Item?.Description;
            ValueType = typeof(IIoddParameter);
            Branch = GetBranch(fullName, Name);
            MetaData = (tableItem as IHaveMetaData)?.MetaData ?? new List<IMetaData>();
            if (TableItem is IHaveDynamicVisibility visibility)
            {
                visibility.PropertyChanged += Item_PropertyChanged;
            }
        }

        public IItemViewModel TableItem { get; }

        public ICyclicUpdateSwitch CyclicUpdateSwitch { get; }

        public ISensor Sensor { get; }

        public ICollection<IMetaData> MetaData { get; }

        /// <summary>
        /// A source of the device's parameter table may be given to a tile while it is hidden.
        /// </summary>
        public bool InactiveSourceAssignable => true;

        public override bool IsOnline => Sensor?.IsOperational ?? true;

        public void Dispose()
        {
            if (TableItem is IHaveDynamicVisibility visibility)
            {
                visibility.PropertyChanged -= Item_PropertyChanged;
            }
        }

        /// <summary>
        /// Active while the table item is visible (an item whose visibility never changes always is).
        /// </summary>
        public void UpdateActiveState()
        {
            IsActive = (TableItem as IHaveDynamicVisibility)?.IsVisible ?? true;
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IHaveDynamicVisibility.IsVisible))
            {
                UpdateActiveState();
            }
        }

        /// <summary>
        /// The menu path above the item without its root, e.g. "Parameter/Teach/Setpoint" named
        /// "Setpoint" gives "Teach".
        /// </summary>
        private static string GetBranch(string fullName, string name)
        {
            if (fullName == null || name == null || name.Length > fullName.Length)
            {
                return string.Empty;
            }

            var parts = fullName.Substring(0, fullName.Length - name.Length).Trim('/').Split('/');
            return string.Join(BranchSeparator, parts, 1, parts.Length - 1);
        }
    }
}
