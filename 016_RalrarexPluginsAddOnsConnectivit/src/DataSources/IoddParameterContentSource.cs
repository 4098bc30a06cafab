using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink.UserInterface;
using Ralrarex.Common.Signals;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.EventHandling;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <inheritdoc cref="IoddParameterContentSource"/>
    public partial class IoddParameterContentSource : TileContentSourceBase, IIoddParameterContentSource, IDisposable
    {
        /// <inheritdoc />
        public ICollection<IMetaData> MetaData { get; private set; } = Array.Empty<IMetaData>();

        /// <inheritdoc />
        [Obsolete("Only for design!")]
        public IoddParameterContentSource()
        {
            // Outside the designer this constructor always throws, so it exists only for
            // design-time previews and never yields a usable instance at runtime.
            if (!DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
            {
                throw new InvalidOperationException("Type can not be created without parameters!");
            }
        }

        /// <inheritdoc cref="IoddParameterContentSource"/>
        /// <param name="ioddItem">The source of this types content.</param>
        /// <param name="id">The unique ID of this content.</param>
        /// <param name="fullName">The unique key of this content.</param>
        /// <param name="cyclicUpdateSwitch">A switchable cyclic update instance bound to the provided sensor, specifically for the time of sampling.</param>
        /// <param name="sensor">The sensor this variable belongs to.</param>
        public IoddParameterContentSource(IIoddItem ioddItem, string id, string fullName, ICyclicUpdateSwitch cyclicUpdateSwitch, IIoLinkSensor sensor)
        {
            // Only the item is null-checked here; switch, sensor and id are stored as given and
            // may be null.
            IoddItem = ioddItem ?? throw new ArgumentNullException(nameof(ioddItem));
            CyclicUpdateSwitch = cyclicUpdateSwitch;
            Sensor = sensor;
            Id = id;
            FullName = fullName;
            // Name must be set before GetBranch, which strips it from the end of fullName.
            Name = GetName(ioddItem);
            Description = (ioddItem as IIoddParameterViewModel)?.Item.Description;
            ValueType = typeof(IIoddParameter);
            // Throws if fullName or Name is null, or if Name is longer than fullName.
            Branch = GetBranch(fullName, Name);
            InitMetaData();
            // Items without conditional visibility are never subscribed, and UpdateActiveState
            // treats them as always active.
            if (IoddItem is IHasConditionalVisibility visibility)
            {
                visibility.VisibilityChanged += Item_VisibilityChanged;
            }
        }

        /// <summary>
        /// Gets the IODD data, this content was built on.
        /// </summary>
        public IIoddItem IoddItem { get; }

        /// <summary>
        /// Gets the sensor this content belongs to.
        /// </summary>
        public IIoLinkSensor Sensor { get; }

        /// <summary>
        /// Gets the cyclic update switch used to enable and disable periodic cyclic updates.
        /// </summary>
        public ICyclicUpdateSwitch CyclicUpdateSwitch { get; }

        /// <inheritdoc />
        public void Dispose()
        {
            // Unsubscribing releases the handler so the item no longer keeps this source alive.
            if (IoddItem is IHasConditionalVisibility visibility)
            {
                visibility.VisibilityChanged -= Item_VisibilityChanged;
            }
        }

        /// <inheritdoc />
        public void UpdateActiveState()
        {
            IsActive = (IoddItem as IHasConditionalVisibility)?.Visible ?? true;
        }

        private void Item_VisibilityChanged(object sender, EventArgs e)
        {
            UpdateActiveState();
        }

        private string GetBranch(string fullName, string name)
        {
            if (fullName == null) { throw new ArgumentNullException(nameof(fullName)); }
            if (name == null) { throw new ArgumentNullException(nameof(name)); }
            if (name.Length > fullName.Length) { throw new ArgumentException("fullName may not be shorter than name"); }

            // Drops the trailing name and surrounding slashes, e.g. "Root/Menu/Sub/Value" with
            // name "Value" gives "Root/Menu/Sub".
            var branch = fullName.Substring(0, fullName.Length - name.Length).Trim('/');
            var parts = branch.Split('/');
            // The first segment is skipped, so the example above yields "Menu" and "Sub" joined by
            // BranchSeparator; a single-segment path gives an empty branch.
            return String.Join(BranchSeparator, parts.Skip(1).Take(parts.Length - 1));
        }

        private static string GetName(IIoddItem ioddItem)
        {
            // Buttons are shown by the name of their menu button value when present; otherwise the
            // item name is used.
            if (ioddItem is IoddButtonViewModel buttonViewModel
                && buttonViewModel.MenuEntry is MenuButton menuButton
                && menuButton.Value?.Name is string buttonValueName)
            {
                return buttonValueName;
            }

            return ioddItem.Name;
        }
    }
}
