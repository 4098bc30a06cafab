/*
 * Extends the generic read/write parameter view model with a FlexCom command dropdown. A read
 * instance lists A2, A8 and DC, and a write instance lists only A1. Picking an item passes the
 * matching read instruction to the shared accessor. The DC read is handled here, using the
 * address-space and byte-count text fields and the parsed address. Every other command goes
 * through the base ParameterAction. Each validation query also updates ButtonEnabled. Dispose
 * removes the dropdown subscription that Initialize adds.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric;
using Ralrarex.Visuals.SensorPlugin.UserControls.Validator;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex.FlexCom;

public class FlexComReadWriteParameterViewModel : ReadWriteParameterViewModel, IDisposable
{
    protected const string TimeoutMessage = "Timeout occured, the selected command might not be supported by this device.";

    /// <summary>
    /// The names come from the enum descriptions, so the dropdown text, DcCommandActive and the
    /// selection handler all compare against the same strings.
    /// </summary>
    private static readonly string A2CommandName = EnumUtils.GetDescription(FlexComReadInstructions.A2);
    private static readonly string A8CommandName = EnumUtils.GetDescription(FlexComReadInstructions.A8);
    private static readonly string DcCommandName = EnumUtils.GetDescription(FlexComReadInstructions.DC);
    private const string A1CommandName = "A1";
    private readonly string[] _readCommandIdentifiers = {A2CommandName, A8CommandName, DcCommandName};
    private readonly string[] _writeCommandIdentifiers = { A1CommandName };
    public DropDownViewModel CommandViewModel { get; } = new DropDownViewModel();
    public bool _buttonEnabled;
    /// <summary>
    /// Both text fields are parsed only when a DC read runs, and text that cannot be parsed makes
    /// that read stop silently.
    /// </summary>
    private string _addressSpaceText = "0";

    private string _bytesToReadText = "0";

    public FlexComReadWriteParameterViewModel(OperationType readWriteType, System.Windows.Media.Geometry buttonIcon, RawDataAccessors.FlexComParameterAccessor accessor, OctetStringInputValidator indexHandler, IResourceManager resourceManager)
        : base(readWriteType, buttonIcon, accessor, indexHandler, resourceManager)
    {
        ButtonEnabled = true;
    }

    public string AddressSpaceText
    {
        get => _addressSpaceText;
        set => Set(ref _addressSpaceText, value);
    }

    public string BytesToReadText
    {
        get => _bytesToReadText;
        set => Set(ref _bytesToReadText, value);
    }

    /// <inheritdoc />
    public override string this[string columnName]
    {
        get
        {
            // Every validation lookup also sets the button state: a null or empty error enables
            // it, and any error text disables it.
            var invalidFlashLength = base[columnName];
            ButtonEnabled = StringEx.IsNullOrEmpty(invalidFlashLength);
            return invalidFlashLength;
        }
    }

    public bool IsReadViewModel => _readWriteType == OperationType.Read;

    /// <summary>
    /// True only while the selected item's text equals the DC description.
    /// </summary>
    public bool DcCommandActive => CommandViewModel.CurrentItem.Content.ToString().Equals(DcCommandName);

    public bool ButtonEnabled
    {
        get => _buttonEnabled;
        set => Set(ref _buttonEnabled, value);
    }

    public void Dispose()
    {
        if (CommandViewModel is not null)
        {
            CommandViewModel.PropertyChanged -= CommandViewModel_PropertyChanged;
        }
    }

    /// <inheritdoc />
    public override async Task ParameterAction()
    {
        try
        {
            // DC skips the base action. The address-space field becomes the accessor's first
            // argument and the parsed address becomes the second.
            if (DcCommandActive)
            {
                // A null index means there is no octet validator or the input has no bytes; the
                // action then ends with no status change and no event.
                var index = GetIndex();
                if (index == null)
                {
                    return;
                }
                if (!int.TryParse(_addressSpaceText, out var addressSpace))
                {
                    return;
                }
                await ReadParameter(addressSpace, index.Value);
                // The event is raised whenever ReadParameter returns, even after a caught access
                // failure or a byte-count field that could not be parsed.
                InvokeParameterChangedEvent();
            }
            else
            {
                await base.ParameterAction();
            }
        }
        catch (TimeoutException)
        {
            SetStatusResult(false);
            StatusMessage = TimeoutMessage;
        }
    }

    /// <inheritdoc />
    protected override void Initialize(IResourceManager resourceManager)
    {
        InitializeCommandViewModel();

        base.Initialize(resourceManager);
    }

    /// <inheritdoc />
    protected override int? GetIndex()
    {
        if (IndexHandler is not OctetStringInputValidator octetStringHandler)
        {
            return null;
        }

        // With one byte, that byte is the index. With two or more, BitConverter reads the first
        // two in machine order, which is little-endian on x86/x64: for example {0x34, 0x12} gives
        // 0x1234, which is 4660. Any bytes after the second are ignored.
        var bytes = octetStringHandler.ToBytes(ParameterIndex);
        if (bytes.Length == 0)
        {
            return null;
        }

        if (bytes.Length == 1)
        {
            return bytes[0];
        }

        return BitConverter.ToUInt16(bytes, 0);
    }

    private void InitializeCommandViewModel()
    {
        // Clearing first stops the items from being added twice if this method runs again.
        CommandViewModel.Items.Clear();
        if (IsReadViewModel)
        {
            foreach (var commandName in _readCommandIdentifiers)
            {
                CommandViewModel.Items.Add(new DropDownItemViewModel(commandName));
            }
        }
        else
        {
            foreach (var commandName in _writeCommandIdentifiers)
            {
                CommandViewModel.Items.Add(new DropDownItemViewModel(commandName));
            }
        }

        CommandViewModel.PropertyChanged += CommandViewModel_PropertyChanged;
    }

    private void CommandViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (sender is not DropDownViewModel dropDownViewModel)
        {
            return;
        }

        // The dropdown only sets state on the accessor; the accessor reads that instruction when
        // ReadParameter is called.
        if (ParameterAccessor is not RawDataAccessors.FlexComParameterAccessor flexComApplicationLayer)
        {
            return;
        }

        var name = dropDownViewModel.CurrentItem.Content.ToString();
        // A name that matches none of these, such as A1 in the write dropdown, leaves the
        // accessor's instruction unchanged.
        if (name.Equals(A2CommandName))
        {
            flexComApplicationLayer.SetReadOperation(FlexComReadInstructions.A2);
            
        }
        else if (name.Equals(A8CommandName))
        {
            flexComApplicationLayer.SetReadOperation(FlexComReadInstructions.A8);
        }
        else if (name.Equals(DcCommandName))
        {
            flexComApplicationLayer.SetReadOperation(FlexComReadInstructions.DC);
        }
        // Raised for every dropdown property change, so anything bound to DcCommandActive is
        // re-evaluated.
        NotifyOfPropertyChange(nameof(DcCommandActive));
    }

    private async Task ReadParameter(int addressSpace, int index)
    {
        // Cleared first so that an aborted or failed read does not leave old data on screen.
        Data = string.Empty;
        if (ParameterAccessor is not RawDataAccessors.FlexComParameterAccessor accessor)
        {
            return;
        }

        try
        {
            if (!int.TryParse(_bytesToReadText, out var bytesToRead))
            {
                return;
            }
            // The count has to be stored before the read, because the accessor's DC call takes it
            // from this stored value and not from a parameter.
            accessor.SetBytesToRead(bytesToRead);
            _readBytes = await accessor.ReadParameter(addressSpace, index);

            SetStatusResult(true);
            // The arguments are the byte count and a plural suffix: a one-byte result gets an
            // empty suffix and a four-byte result gets "s".
            StatusMessage = string.Format(ReadMessage, _readBytes.Length, _readBytes.Length > 1 ? "s" : string.Empty);

            FormatData();
        }
        catch (ParameterAccessFailedException ex)
        {
            SetStatusResult(false);
            StatusMessage = ex.Message;
        }
    }
}
