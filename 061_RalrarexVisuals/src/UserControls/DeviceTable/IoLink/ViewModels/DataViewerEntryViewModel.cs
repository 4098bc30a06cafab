#region Using Directives

using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;

using Ralrarex.Common.Devices.Variables;
using Caliburn.Micro;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Reference;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils.ProcessDataViewer;

#endregion

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels
{
    public class DataViewerEntryViewModel : PropertyChangedBase, IItemViewModel, IHaveDataItem
    {
        #region Fields

        private readonly IEnumerable<IDeviceTableContextItemProvider> _contextItemProviders;
        private readonly DataViewerEntryObject _entryObject;

        private Access _access;
        private Brush _indexColor;
        private string _measurementValue;
        private ISensorVariable _processDataVariable;
        private ValueViewModel _valueEditor;

        #endregion

        #region Constructors

        /// <summary>
        /// ViewModels representing an entry in the Process Data Viewer table.
        /// This viewmodel holds information about the the entry
        /// </summary>
        /// <param name="entryObject">The entry object holding information about the entry</param>
        /// <param name="dataItem">The  data item</param>
        /// <param name="contextItemProviders">The providers of the context menu items</param>
        public DataViewerEntryViewModel(DataViewerEntryObject entryObject, IDataItem dataItem, IEnumerable<IDeviceTableContextItemProvider> contextItemProviders)
        {
            _entryObject = entryObject;
            _contextItemProviders = contextItemProviders;

            Name = _entryObject.Name;

            Item = dataItem;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the name shown as header (Example: PD1_1, PD16_6)
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// The type of the item.
        /// </summary>
        public System.Type Type => GetType();

        /// <summary>
        /// Gets the view model for the context menu.
        /// </summary>
        public IEnumerable<ContextMenuItemViewModel> ContextMenu => BuildContextMenu();

        /// <summary>
        /// The name of the data item shown in the header, such as PD1_1, PD16_6
        /// </summary>
        public string DisplayName => Name;

        /// <summary>
        /// The dataitem Index, to distinguish between SIO/linkTest and ProcessData
        /// Value used by the virtualization of grid columns
        /// </summary>
        public string Id => _entryObject.Id;

        /// <summary>
        /// The bit offset of the process data variable in the entry groups bitArray
        /// Used for sorting
        /// </summary>
        public int BitOffset => _entryObject.BitOffset;

        /// <summary>
        /// Gets data type for the entry.
        /// </summary>
        public string DataType => GetDataTypeString(_entryObject.DataType, _entryObject.Size);

        /// <summary>
        /// Gets the description for the entry.
        /// </summary>
        public string Description => _entryObject.Description;

        /// <summary>
        /// The metadata display format given from the origin of the dataItem
        /// </summary>
        public DisplayFormat DisplayFormat => _entryObject.DisplayFormat;

        /// <summary>
        /// Octet Usage
        /// </summary>
        public OctetUsage Octet => _entryObject.Octet;

        /// <summary>
        /// The expected range from the origin of the dataItem
        /// </summary>
        public RangeInfo Range => _entryObject.Range;

        /// <summary>
        /// Unit string that may be empty
        /// </summary>
        public string Unit => _entryObject.Unit;

        /// <summary>
        /// Gets Size in Bits
        /// </summary>
        public int Size => _entryObject.Size;

        /// <summary>
        /// Gets subindex for the entry.
        /// </summary>
        public int SubIndex => _entryObject.SubIndex;

        /// <summary>
        /// Gets or sets the value editor for the entry
        /// </summary>
        public ValueViewModel ValueEditor
        {
            get => _valueEditor;
            set => Set(ref _valueEditor, value);
        }

        /// <summary>
        /// Gets or sets indexColor for the entry.
        /// </summary>
        public Brush IndexColor
        {
            get => _indexColor;
            private set => Set(ref _indexColor, value);
        }

        public string MeasurementValue
        {
            get => _measurementValue;
            set => Set(ref _measurementValue, value);
        }

        public IDataItem Item { get; }

        public Condition Condition { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Colours repeat every eight indices, so neighbouring entries stay distinguishable.
        /// </summary>
        public void SetColor(int colorIndex)
        {
            // Indices cycle through eight colours, so index 9 gets the same colour as index 1. A
            // negative index gives a negative remainder and takes the last colour.
            int colourIndex = colorIndex % 8;

            IndexColor = colourIndex switch
            {
                0 => new SolidColorBrush(Color.FromRgb(68, 138, 255)),
                1 => new SolidColorBrush(Color.FromRgb(21, 101, 192)),
                2 => new SolidColorBrush(Color.FromRgb(0, 150, 136)),
                3 => new SolidColorBrush(Color.FromRgb(139, 195, 74)),
                4 => new SolidColorBrush(Color.FromRgb(255, 193, 7)),
                5 => new SolidColorBrush(Color.FromRgb(255, 152, 0)),
                6 => new SolidColorBrush(Color.FromRgb(244, 67, 54)),
                _ => new SolidColorBrush(Color.FromRgb(173, 20, 87))
            };
        }

        /// <summary>
        /// Must be called before WriteToDevice or the context menu write item can act on a
        /// variable.
        /// </summary>
        public void SetValueEditor(ISensorVariable processDataVariable)
        {
            // Without scaling the handler is built with gradient 1 and offset 0, so values pass
            // through unchanged.
            ScalingHandler scalingHandler = _entryObject.Scaling == null ? new ScalingHandler(1, 0) : new ScalingHandler(_entryObject.Scaling.Gradient, _entryObject.Scaling.Offset);

            _processDataVariable = processDataVariable;
            // Access is fixed here from the variable, so the write item in the context menu only
            // appears after this has run with a writable variable.
            _access = processDataVariable.IsWritable ? Access.ReadWrite : Access.ReadOnly;
            ValueEditor = new ValueEditorFactory().Create(processDataVariable, scalingHandler, _access, DisplayFormat);

            // An empty or null unit keeps whatever unit the editor factory set.
            if (!Unit.IsNullOrEmpty())
            {
                ValueEditor.Unit = Unit;
            }
        }

        public void WriteToDevice()
        {
            // Editors of other types are neither applied nor written.
            if (ValueEditor is not ValueEditorViewModel valueEditorViewModel)
            {
                return;
            }

            // The edited value is applied to the editor before the variable is written, so the
            // device receives the new value.
            valueEditorViewModel.Apply();
            _processDataVariable?.WriteToDevice();
        }

        public void Undo()
        {
            if (ValueEditor is ValueEditorViewModel valueEditorViewModel)
            {
                valueEditorViewModel.Undo();
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// The menu is rebuilt on every read of ContextMenu, so it reflects the current access and
        /// editor state.
        /// </summary>
        protected List<ContextMenuItemViewModel> BuildContextMenu()
        {
            List<ContextMenuItemViewModel> contextMenu = new List<ContextMenuItemViewModel>();

            if (_access == Access.ReadWrite)
            {
                // The write item is disabled once the editor state is SyncWithDevice, so it only
                // acts on pending changes.
                contextMenu.Add(new ContextMenuItemViewModel("Write to device", WriteToDevice, ValueEditor.State != ItemState.SyncWithDevice));
            }

            // Each provider adds its items for this entry's menu item after the write item, in
            // provider order.
            foreach (IDeviceTableContextItemProvider itemProvider in _contextItemProviders)
            {
                contextMenu.AddRange(itemProvider.GetContextMenuItems(_entryObject.MenuItem));
            }

            return contextMenu;
        }

        /// <summary>
        /// Boolean shows only its type name, without a size.
        /// </summary>
        private static string GetDataTypeString(Ralrarex.Common.Import.DataItem.DataType dataTypeMeta, int bitLength)
        {
            return dataTypeMeta switch
            {
                Ralrarex.Common.Import.DataItem.DataType.Boolean => dataTypeMeta.ToString(),
                Ralrarex.Common.Import.DataItem.DataType.OctetString => $"{bitLength / 8}-octet {dataTypeMeta}",
                Ralrarex.Common.Import.DataItem.DataType.Float => $"Float{bitLength}",
                _ => $"{bitLength}-bit {dataTypeMeta}"
            };
        }

        #endregion
    }
}
