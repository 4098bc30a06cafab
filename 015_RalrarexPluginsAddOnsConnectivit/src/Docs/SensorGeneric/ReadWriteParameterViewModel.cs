/*
 * Drives one read-or-write panel for device parameters. The user enters an index and, optionally,
 * a sub-index, then picks a data format; ParameterAction parses the indices, calls the injected
 * IParameterAccessor, and reports the outcome through StatusMessage and StatusColor. Read bytes
 * are kept in _readBytes and rendered into Data by FormatData, which reruns whenever another
 * format is picked, so switching formats reformats the data without a new device read. Writing
 * goes the other way: Data is parsed by the chosen format and passed through the accessor's write
 * ordering before sending. Index validation errors are computed in the property setters and served
 * through IDataErrorInfo.
 */
using Ralrarex.Common.Devices.CanOpen.Sdo;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.UserControls.Validator;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric
{
    public class ReadWriteParameterViewModel : PropertyChangedBase, IReadWriteParameterViewModel, IDataErrorInfo
    {
        /// <summary>
        /// Initial text of both index fields. It is assigned directly to the fields, not through
        /// the setters, so no validation error exists until the user edits a field.
        /// </summary>
        public const string DefaultIndexString = "0";
        public const string InvalidDataMessage = "Invalid data specified!";
        public const string NoDataMessage = "No data to be written!";
        /// <summary>
        /// Format strings taking the byte count and a plural suffix: 1 gives "1 byte received" and
        /// 4 gives "4 bytes received".
        /// </summary>
        protected const string ReadMessage = "{0} byte{1} received";
        protected const string WriteMessage = "{0} byte{1} written successfully";

        /// <summary>
        /// Fixed at construction. It chooses between reading and writing in ParameterAction, sets
        /// the button text and read-only state, and filters the data formats offered.
        /// </summary>
        protected readonly OperationType _readWriteType;

        private string _buttonText;
        private bool _canParameterAction = true;
        private string _data;
        private string _indexSuffix;
        private string _indexText;
        private string _parameterIndex = DefaultIndexString;
        private string _parameterIndexError;
        private string _parameterSubIndex = DefaultIndexString;
        private string _parameterSubIndexError;
        /// <summary>
        /// Last successfully read bytes. FormatData renders these, so they survive format changes
        /// until the next successful read replaces them.
        /// </summary>
        protected byte[] _readBytes;
        private bool _readOnlyDataText;
        private SolidColorBrush _statusColor;
        private SolidColorBrush _statusFailedColor;
        private string _statusMessage;
        private SolidColorBrush _statusSuccessColor;
        private string _subIndexSuffix;
        private string _subIndexText;
        private bool _supportSubIndex;

        /// <summary>
        /// Holds only the formats whose ParameterTypesAttribute lists this panel's operation type;
        /// see InitializeDataFormatViewModel.
        /// </summary>
        public DropDownViewModel DataFormatViewModel { get; } = new DropDownViewModel();

        /// <summary>
        /// Constructor for panels with a numeric sub-index. SupportSubIndex is set before
        /// Initialize because Initialize reads it to decide whether to label the sub-index field.
        /// </summary>
        public ReadWriteParameterViewModel(
            OperationType readWriteType,
            Geometry buttonIcon,
            IParameterAccessor parameterAccessor,
            IInputHandler<ulong> indexHandler,
            IInputHandler<ulong> subIndexHandler,
            IResourceManager resourceManager)
        {
            _readWriteType = readWriteType;

            ButtonIcon = buttonIcon;
            IndexHandler = indexHandler;
            SubIndexHandler = subIndexHandler;
            ParameterAccessor = parameterAccessor;

            SupportSubIndex = true;
            Initialize(resourceManager);
        }

        /// <summary>
        /// Constructor without a sub-index. SubIndexHandler stays null, so ParameterAction always
        /// uses sub-index 0 and SubIndexText is never set. The index validator may be a numeric
        /// handler or an OctetStringInputValidator; GetIndex handles both.
        /// </summary>
        public ReadWriteParameterViewModel(
            OperationType readWriteType,
            Geometry buttonIcon,
            IParameterAccessor parameterAccessor,
            IInputValidator indexHandler,
            IResourceManager resourceManager)
        {
            _readWriteType = readWriteType;

            ButtonIcon = buttonIcon;
            IndexHandler = indexHandler;
            ParameterAccessor = parameterAccessor;

            Initialize(resourceManager);
        }

        public event EventHandler ParameterChanged;

        public string ParameterIndex
        {
            get => _parameterIndex;
            set
            {
                // Set returns true only when the value actually changed, so the error is
                // recomputed only on a real edit. The indexer later returns the stored result.
                if (Set(ref _parameterIndex, value, nameof(ParameterIndex)))
                {
                    _parameterIndexError = IndexHandler?.ValidateInput(_parameterIndex);
                }
            }
        }

        public string ParameterSubIndex
        {
            get => _parameterSubIndex;
            set
            {
                if (Set(ref _parameterSubIndex, value, nameof(ParameterSubIndex)))
                {
                    // With no sub-index handler the stored error stays null, which the indexer
                    // reports as no error.
                    _parameterSubIndexError = SubIndexHandler?.ValidateInput(_parameterSubIndex);
                }
            }
        }

        public string Data
        {
            get => _data;
            set => Set(ref _data, value, nameof(Data));
        }

        public string ButtonText
        {
            get => _buttonText;
            set => Set(ref _buttonText, value, nameof(ButtonText));
        }

        public Geometry ButtonIcon { get; }

        public string StatusMessage
        {
            get => _statusMessage;
            set => Set(ref _statusMessage, value, nameof(StatusMessage));
        }

        public bool ReadonlyDataText
        {
            get => _readOnlyDataText;
            set => Set(ref _readOnlyDataText, value, nameof(ReadonlyDataText));
        }

        public SolidColorBrush StatusColor
        {
            get => _statusColor;
            set => Set(ref _statusColor, value, nameof(StatusColor));
        }

        public IParameterAccessor ParameterAccessor { get; }

        public IInputValidator IndexHandler { get; }

        public IInputHandler<ulong> SubIndexHandler { get; }

        /// <summary>
        /// IDataErrorInfo lookup used by binding validation. It returns the errors cached by the
        /// two index setters, and the empty Error string for every other property.
        /// </summary>
        public virtual string this[string columnName]
        {
            get
            {
                return columnName switch
                {
                    nameof(ParameterIndex) => _parameterIndexError,
                    nameof(ParameterSubIndex) => _parameterSubIndexError,
                    _ => Error
                };
            }
        }

        public string Error => string.Empty;

        public string IndexSuffix
        {
            get => _indexSuffix;
            set => Set(ref _indexSuffix, value, nameof(IndexSuffix));
        }

        public string SubIndexSuffix
        {
            get => _subIndexSuffix;
            set => Set(ref _subIndexSuffix, value, nameof(SubIndexSuffix));
        }

        public bool CanParameterAction
        {
            get => _canParameterAction;
            set => Set(ref _canParameterAction, value, nameof(CanParameterAction));
        }
        public string IndexText {
            get => _indexText;
            set => Set(ref _indexText, value, nameof(IndexText));
        }

        public string SubIndexText
        {
            get => _subIndexText;
            set => Set(ref _subIndexText, value, nameof(SubIndexText));
        }

        public bool SupportSubIndex
        {
            get => _supportSubIndex;
            set => Set(ref _supportSubIndex, value, nameof(SupportSubIndex));
        }

        /// <summary>
        /// The finally block keeps the action button disabled for the whole call, including early
        /// returns and exceptions. An unparsable index or sub-index returns silently, leaving the
        /// field's validation error as the only feedback. ParameterChanged is raised whenever
        /// ReadParameter or WriteParameter returns, which includes failures they caught themselves
        /// and writes skipped for bad data. Exceptions they let through skip the event.
        /// </summary>
        public virtual async Task ParameterAction()
        {
            CanParameterAction = false;

            try
            {
                StatusMessage = string.Empty;

                // Null means the index text did not parse, or the validator type is one GetIndex
                // does not handle.
                var indexNullable = GetIndex();

                if (indexNullable == null)
                {
                    return;
                }

                var index = indexNullable.Value;

                ulong subIndex = 0; // sub-index is optional

                // The sub-index is parsed only when a handler exists; otherwise subIndex keeps its
                // 0 default.
                if (SubIndexHandler != null && !SubIndexHandler.TryParse(ParameterSubIndex, out subIndex))
                {
                    return;
                }

                if (_readWriteType == OperationType.Read)
                {
                    await ReadParameter(index, (int) subIndex);
                }
                else
                {
                    await WriteParameter(index, (int) subIndex);
                }

                InvokeParameterChangedEvent();
            }
            finally
            {
                CanParameterAction = true;
            }
        }

        protected void InvokeParameterChangedEvent()
        {
            ParameterChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Builds the button state and format list first, then loads the success and failure
        /// brushes that SetStatusResult depends on.
        /// </summary>
        protected virtual void Initialize(IResourceManager resourceManager)
        {
            InitializeType();
            InitializeDataFormatViewModel();

            _statusSuccessColor = resourceManager.GetResource<SolidColorBrush>(
                "Brush_LorsavoWebGreen");
            _statusFailedColor = resourceManager.GetResource<SolidColorBrush>(
                "Brush_LorsavoWebRed");

            IndexText = "Index";
            if (SupportSubIndex)
                SubIndexText = "Sub index";
        }

        /// <summary>
        /// Numeric handlers parse the text directly. For an octet-string validator, a single byte
        /// is used as is, so 0x10 gives 16. Two or more bytes are read by BitConverter.ToUInt16
        /// from the first two, so later bytes do not contribute. A null or empty byte result, or
        /// any other validator type, yields null.
        /// </summary>
        protected virtual int? GetIndex()
        {
            if (IndexHandler is IInputHandler<ulong> intIndexHandler)
            {
                if (!intIndexHandler.TryParse(ParameterIndex, out var index))
                {
                    return null;
                }

                return (int) index;
            }

            if (IndexHandler is OctetStringInputValidator octetIndexHanlder)
            {
                var indexBytes = octetIndexHanlder.ToBytes(ParameterIndex);

                if (indexBytes == null || indexBytes.Length == 0)
                {
                    return null;
                }

                if (indexBytes.Length == 1)
                {
                    return indexBytes[0];
                }

                return BitConverter.ToUInt16(indexBytes, 0);
            }

            return null;
        }

        protected void SetStatusResult(bool isStatusSucceeded)
        {
            StatusColor = isStatusSucceeded ? _statusSuccessColor : _statusFailedColor;
        }

        /// <summary>
        /// Called after each successful read and on every format selection. Nothing happens before
        /// the first read or after an empty one, which leaves Data as it was. The accessor reorders
        /// the bytes for display first, so the numeric converters below see the accessor's chosen
        /// order.
        /// </summary>
        protected void FormatData()
        {
            if (_readBytes == null || _readBytes.Length <= 0) return;

            // Dropdown items are created from DataFormatType values in
            // InitializeDataFormatViewModel; content of any other type throws
            // InvalidCastException.
            if (DataFormatViewModel.CurrentItem.Content is not DataFormatType dataFormatType)
            {
                throw new InvalidCastException($"Expected DataFormatViewModel.CurrentItem.Content to by of type {typeof(DataFormatType)}");
            }

            var bytes = ParameterAccessor.OrderBytesForDisplay(_readBytes, dataFormatType);

            switch (dataFormatType)
            {
                case DataFormatType.Binary:
                    Data = bytes.ToBinaryString(" ");
                    break;
                case DataFormatType.Hex:
                    Data = BitConverter.ToString(bytes).FormatBytes();
                    break;
                case DataFormatType.Integer:
                    Data = GetIntegerDataString(bytes);
                    break;
                case DataFormatType.UInteger:
                    Data = GetUIntegerDataString(bytes);
                    break;
                case DataFormatType.Float:
                    Data = GetFloatDataString(bytes);
                    break;
                case DataFormatType.String:
                    // Each byte maps to the char with the same code, and zero bytes become spaces,
                    // so 0x41 0x00 0x42 shows as "A B".
                    Data = string.Join(string.Empty, bytes.Select(b => b == 0 ? ' ' : Convert.ToChar(b)));
                    break;
            }
        }

        /// <summary>
        /// Returns without contacting the device when TryGetWriteData fails, since that method has
        /// already set the failure status. Accessor failures and InvalidOperationException are
        /// shown in the status line instead of propagating. The success message counts the bytes
        /// after write ordering.
        /// </summary>
        private async Task WriteParameter(int index, int subIndex)
        {
            if (!TryGetWriteData(out var values))
            {
                return;
            }

            try
            {
                await ParameterAccessor.WriteParameter(index, subIndex, values);

                SetStatusResult(true);
                StatusMessage = string.Format(WriteMessage, values.Length, values.Length > 1 ? "s" : string.Empty);
            }
            catch (ParameterAccessFailedException e)
            {
                SetStatusResult(false);
                StatusMessage = e.Message;
            }
            catch (InvalidOperationException e)
            {
                SetStatusResult(false);
                StatusMessage = e.Message;
            }
        }

        /// <summary>
        /// Data is cleared first, so a failed read leaves the field empty rather than showing
        /// earlier text. On success the count message is set before FormatData fills Data. Only
        /// ParameterAccessFailedException is caught; anything else reaches ParameterAction.
        /// </summary>
        private async Task ReadParameter(int index, int subIndex)
        {
            Data = string.Empty;
            try
            {
                _readBytes = await ParameterAccessor.ReadParameter(index, subIndex);

                SetStatusResult(true);
                StatusMessage = string.Format(ReadMessage, _readBytes.Length, _readBytes.Length > 1 ? "s" : String.Empty);
                FormatData();
            }
            catch (ParameterAccessFailedException e)
            {
                SetStatusResult(false);
                StatusMessage = e.Message;
            }
        }

        /// <summary>
        /// Empty Data fails at once with NoDataMessage. Only Binary, Hex and String are parsed, and
        /// any other selected format throws ArgumentOutOfRangeException out of this method. On a
        /// parse failure the invalid-data status is set and false is returned. Parsed bytes go
        /// through the accessor's OrderBytesForWrite, so they leave in the order the accessor
        /// expects.
        /// </summary>
        private bool TryGetWriteData(out byte[] values)
        {
            values = null;

            if (string.IsNullOrEmpty(Data))
            {
                StatusMessage = NoDataMessage;
                SetStatusResult(false);
                return false;
            }

            if (DataFormatViewModel.CurrentItem.Content is not DataFormatType dataFormatType)
            {
                throw new InvalidCastException($"Expected DataFormatViewModel.CurrentItem.Content to by of type {typeof(DataFormatType)}");
            }

            var successfullyParsed = dataFormatType switch
            {
                DataFormatType.Binary => SensorGenericHelper.TryParseSingleBinaryBytes(Data, out values),
                DataFormatType.Hex => SensorGenericHelper.TryParseSingleBytes(Data, System.Globalization.NumberStyles.HexNumber, out values),
                DataFormatType.String => SensorGenericHelper.TryParseCharBytes(Data, out values),
                _ => throw new ArgumentOutOfRangeException()
            };

            if (!successfullyParsed)
            {
                StatusMessage = InvalidDataMessage;
                SetStatusResult(false);
            }

            if (values != null)
            {
                values = ParameterAccessor.OrderBytesForWrite(values, dataFormatType);
            }

            return successfullyParsed;
        }

        /// <summary>
        /// Chooses the conversion by length: 4 bytes become a float and 8 a double. Both are
        /// printed with the invariant culture, so the decimal separator is a dot. Other lengths and
        /// conversion errors return a message, which is displayed in Data instead of a number.
        /// </summary>
        private string GetFloatDataString(byte[] bytes)
        {
            try
            {
                switch (bytes.Length)
                {
                    case sizeof(float):
                        var floatValue = BitConverter.ToSingle(bytes, 0);
                        return floatValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    case sizeof(double):
                        var doubleValue = BitConverter.ToDouble(bytes, 0);
                        return doubleValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    default:
                        return $"Can't convert a byte array of length {bytes.Length} to float";
                }
            }
            catch
            {
                return "Error converting bytes to float";
            }
        }

        /// <summary>
        /// Arrays over 8 bytes are rejected before converting. The bit count passed is the full
        /// array width, read from offset 0; for example, 2 bytes give 16 bits. Conversion errors
        /// return a message string instead of throwing.
        /// </summary>
        private string GetUIntegerDataString(byte[] bytes)
        {
            if (bytes.Length > 8)
            {
                return $"Can't convert a byte array of length {bytes.Length} to unsigned integer";
            }

            try
            {
                var value = ByteArrayConverter.ToUnsignedInteger(bytes, (ushort) (bytes.Length * 8), 0);
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                return "Error converting bytes to unsigned integer";
            }
        }

        /// <summary>
        /// Uses the same length limit and bit-width rule as the unsigned version, but through
        /// ToSignedInteger, so the result can be negative.
        /// </summary>
        private string GetIntegerDataString(byte[] bytes)
        {
            if (bytes.Length > 8)
            {
                return $"Can't convert a byte array of length {bytes.Length} to integer";
            }

            try
            {
                var value = ByteArrayConverter.ToSignedInteger(bytes, (ushort) (bytes.Length * 8), 0);
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                return "Error converting bytes to integer";
            }
        }

        /// <summary>
        /// The button label is the operation name, and the data field is read-only for reads, since
        /// only writes take typed input.
        /// </summary>
        private void InitializeType()
        {
            ButtonText = _readWriteType.ToString();
            ReadonlyDataText = _readWriteType == OperationType.Read;
        }

        /// <summary>
        /// Rebuilds the format list from every DataFormatType value whose ParameterTypesAttribute
        /// includes this panel's operation; values without the attribute are never offered.
        /// Selecting an item reformats the last read bytes. On a write panel _readBytes stays null
        /// in this class, so a selection leaves Data as typed.
        /// </summary>
        private void InitializeDataFormatViewModel()
        {
            DataFormatViewModel.Items.Clear();

            foreach (DataFormatType dataFormatType in Enum.GetValues(typeof(DataFormatType)))
            {
                var parameterTypesAttribute = dataFormatType.GetCustomAttribute<ParameterTypesAttribute>();
                if (parameterTypesAttribute != null && parameterTypesAttribute.ParameterTypes.Contains(_readWriteType))
                {
                    DataFormatViewModel.Items.Add(new DropDownItemViewModel(dataFormatType));
                }
            }

            DataFormatViewModel.ItemSelected += (sender, roleItem) =>
            {
                FormatData();
            };
        }
    }
}
