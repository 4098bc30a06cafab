/*
 * Drives the raw-data document for FlexCom sensors. It only pairs with a raw page whose model is a
 * FlexComSensor. Initialize builds the read and write parameter view models, which share one
 * FlexCom accessor and one address validator. The changed handlers for those two view models add
 * each finished read or write to the history, labelled with the command that was used. A9Command
 * runs an extra measurement on a worker thread. It sets the status message and colour, and clears
 * A9CommandEnabled while the call is running.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Media;
using Ralrarex.Common.Flex.Devices.FlexCom;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Ralrarex.Visuals.SensorPlugin.UserControls.Validator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex.FlexCom;

public class FlexComDeviceRawDataDocViewModel : FlexDeviceRawDataDocViewModel
{
    private readonly IResourceManager _resourceManager;

    /// <summary>
    /// Both brushes are looked up once in the constructor, and SetStatusResult only switches
    /// StatusColor between them.
    /// </summary>
    private readonly SolidColorBrush _statusFailedColor;
    private readonly SolidColorBrush _statusSuccessColor;

    /// <summary>
    /// Starts true and is set false only while A9Command is waiting on the device; both the success
    /// and failure paths set it back.
    /// </summary>
    private bool _a9CommandEnabled = true;
    public string _additionalCommandStatusMessage;
    private SolidColorBrush _statusColor;

    public FlexComDeviceRawDataDocViewModel(IResourceManager resourceManager) : base(resourceManager)
    {
        _resourceManager = resourceManager;

        // Status colors
        _statusSuccessColor = resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebGreen");
        _statusFailedColor = resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebRed");
    }

    /// <summary>
    ///     Gets or sets a value indicating whether a9Command is enabled.
    /// </summary>
    public bool A9CommandEnabled
    {
        get => _a9CommandEnabled;
        set => Set(ref _a9CommandEnabled, value);
    }

    /// <summary>
    ///     Gets or sets the status message of the second command.
    /// </summary>
    public string AdditionalCommandStatusMessage
    {
        get => _additionalCommandStatusMessage;
        set => Set(ref _additionalCommandStatusMessage, value);
    }

    /// <summary>
    ///     Gets or sets the color of the status.
    /// </summary>
    public SolidColorBrush StatusColor
    {
        get => _statusColor;
        set => Set(ref _statusColor, value);
    }

    /// <inheritdoc />
    public override bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        // Both conditions must hold: a FlexRawPage showing a non-FlexCom model is not associated.
        return IsAssociatedWithItem(item) && itemModel is FlexComSensor;
    }

    /// <inheritdoc />
    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is FlexRawPage;
    }

    public async void A9Command()
    {
        // For any other sensor type the command returns at once and leaves the flag, message and
        // colour unchanged.
        if (_sensor is not FlexComSensor flexComSensor)
        {
            return;
        }

        try
        {
            A9CommandEnabled = false;
            // The blocking call runs on the thread pool, and any exception it throws comes back at
            // the await and lands in the catch below.
            await Task.Run(()=>flexComSensor.ApplicationLayer.Measure_A9());
            AdditionalCommandStatusMessage = "A9 command succeeded";
            SetStatusResult(true);
        }
        catch (Exception)
        {
            AdditionalCommandStatusMessage = "A9 command failed, it might be not supported by this device";
            // Only a failure is written to the history, with empty index and data; a successful A9
            // updates just the message and colour.
            var entryViewModel = new FlexRawHistoryEntryViewModel(string.Empty, string.Empty, "A9", AdditionalCommandStatusMessage);
            AddToHistory(entryViewModel);
            SetStatusResult(false);
        }
        // The catch takes every exception, so this line runs after both success and failure.
        A9CommandEnabled = true;
    }

    protected void SetStatusResult(bool isStatusSucceeded)
    {
        StatusColor = isStatusSucceeded ? _statusSuccessColor : _statusFailedColor;
    }

    protected override void Initialize()
    {
        // For other sensor types ReadParameterViewModel, WriteParameterViewModel and DisplayName
        // stay as they were.
        if (_sensor is not FlexComSensor flexComSensor)
        {
            return;
        }

        // The accessor instance is shared, so the read instruction picked in the read view model's
        // dropdown is the one that ReadParameterViewModel_OnParameterChanged later finds on this
        // accessor.
        var accessor = new RawDataAccessors.FlexComParameterAccessor(flexComSensor.ApplicationLayer);
        var indexText = "Address";
        var handler = new OctetStringInputValidator(8);

        ReadParameterViewModel = new FlexComReadWriteParameterViewModel(SensorGeneric.OperationType.Read,
            _resourceManager.GetResource<Geometry>("GUpload"), accessor, handler, _resourceManager)
        {
            IndexText = indexText
        };

        WriteParameterViewModel = new FlexComReadWriteParameterViewModel(SensorGeneric.OperationType.Write,
            _resourceManager.GetResource<Geometry>("GDownload"), accessor, handler, _resourceManager)
        {
            IndexText = indexText
        };

        DisplayName = _sensor.Name;
    }

    /// <inheritdoc />
    protected override void ReadParameterViewModel_OnParameterChanged(object sender, EventArgs e)
    {
        // A read instruction that matches none of the cases leaves the history entry with an empty
        // command name.
        var commandName = string.Empty;
        if (ReadParameterViewModel.ParameterAccessor is not RawDataAccessors.FlexComParameterAccessor accessor)
        {
            return;
        }

        switch (accessor.ReadInstruction)
        {
            case Utils.FlexComReadInstructions.A2:
                commandName = "A2 Read";
                break;
            case Utils.FlexComReadInstructions.A8:
                commandName = "A8 Read";
                break;
            case Utils.FlexComReadInstructions.DC:
                commandName = "DC Read";
                break;
        }
        var entryViewModel = new FlexRawHistoryEntryViewModel(ReadParameterViewModel.ParameterIndex, ReadParameterViewModel.Data, commandName, ReadParameterViewModel.StatusMessage);
        AddToHistory(entryViewModel);
    }

    /// <inheritdoc />
    protected override void WriteParameterViewModel_OnParameterChanged(object sender, EventArgs e)
    {
        // Write entries are always labelled A1, because A1 is the only command that the write
        // dropdown offers.
        var entryViewModel = new FlexRawHistoryEntryViewModel(WriteParameterViewModel.ParameterIndex, WriteParameterViewModel.Data, "A1 Write", WriteParameterViewModel.StatusMessage);
        AddToHistory(entryViewModel);
    }
}
