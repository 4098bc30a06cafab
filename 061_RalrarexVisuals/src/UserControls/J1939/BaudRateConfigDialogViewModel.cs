/*
 * Dialog content for choosing a new baud rate. It offers every BaudRate enum value in a dropdown,
 * with the device's current rate preselected. Each selection change runs
 * UpdateUiRelevantProperties, which rebuilds the list of implication texts and switches the
 * dialog's own Apply button between a disabled "Apply" and an enabled "Save". The caller reads
 * BaudRate after the dialog closes to learn the chosen value.
 */
#nullable enable

using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.J1939.Import;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.CanOpen;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.J1939;

public class BaudRateConfigDialogViewModel : Screen, IHaveOwnDialogButtons, IDataErrorInfo
{
    private const string BulletPoint = "•";

    private readonly DialogButtonDefinition _applyButton;
    /// <summary>
    /// Fixed at construction; the button state and the implication texts are both decided by
    /// comparing the selection against this value.
    /// </summary>
    private readonly BaudRate _currentBaudRate;
    private string _implicationTitle = string.Empty;

    public BaudRateConfigDialogViewModel(BaudRate currentBaudRate)
    {
        _currentBaudRate = currentBaudRate;
        // Must come after the assignment of _currentBaudRate, because the dropdown builder
        // compares each enum value with it to pick the preselected item.
        BaudRateViewModel = CreateBaudRateDropDownViewModel();

        _applyButton = new DialogButtonDefinition("Apply", null, true);
        var cancelButton = new DialogButtonDefinition("Cancel", null, false);
        DialogButtonDefinitions = new List<DialogButtonDefinition>() { _applyButton, cancelButton };

        // Runs once so that the initial state matches an unchanged selection: a disabled "Apply"
        // button and the single "No changes." note.
        UpdateUiRelevantProperties();
    }

    public RangeObservableCollection<ImplicationViewModel> Implications { get; } = new();

    public List<DialogButtonDefinition> DialogButtonDefinitions { get; }

    public string ImplicationTitle
    {
        get => _implicationTitle;
        set => Set(ref _implicationTitle, value);
    }

    /// <summary>
    /// Reads the dropdown's current item on each access, so it always reflects the latest choice.
    /// </summary>
    public BaudRate? BaudRate => (BaudRate)BaudRateViewModel.CurrentItem!.Content;

    public DropDownViewModel BaudRateViewModel { get; }

    private bool BaudRateIsChanged => BaudRate != _currentBaudRate;

    public string this[string columnName] => null!;

    public string Error { get; } = null!;

    private DropDownViewModel CreateBaudRateDropDownViewModel()
    {
        var baudRateDropDown = new DropDownViewModel();
        foreach (BaudRate baudRate in EnumUtils.GetEnumValues<BaudRate>())
        {
            var dropDownItem = new DropDownItemViewModel(baudRate);
            baudRateDropDown.Items.Add(dropDownItem);

            if (baudRate == _currentBaudRate)
            {
                // The dropdown starts on the device's present rate, which makes BaudRateIsChanged
                // false until the user picks something else.
                baudRateDropDown.CurrentItem = dropDownItem;
            }
        }

        // Attached only after the preselection loop, so setting CurrentItem above does not run
        // UpdateUiRelevantProperties before _applyButton exists.
        baudRateDropDown.ItemSelected += (s, e) => UpdateUiRelevantProperties();

        return baudRateDropDown;
    }

    private void UpdateUiRelevantProperties()
    {
        UpdateImplications();
        // For example, with the device at rate A, picking B enables the button and labels it
        // "Save"; switching back to A disables it and restores "Apply".
        _applyButton.IsEnabled = BaudRateIsChanged;
        _applyButton.Text = BaudRateIsChanged ? "Save" : "Apply";
    }

    private void UpdateImplications()
    {
        List<ImplicationViewModel> implications = new();

        if (BaudRateIsChanged)
        {
            ImplicationTitle = "Select Save";
            implications.Add(
                new ImplicationViewModel(
                    "• Baud rate is saved to non-volatile memory and applied only after a power cycle"));
            implications.Add(
                new ImplicationViewModel(
                    "Attention - All devices on the bus have to be changed to the same baud rate",
                    highlightText: true));
            // The empty entries serve as blank spacer rows between the bullet groups.
            implications.Add(
                new ImplicationViewModel(
                    ""));
            implications.Add(
                new ImplicationViewModel(
                    "• To apply a new configured baud rate, perform a sensor power cycle and and reconnect Sensor with the RALRAREX"));
            implications.Add(
                new ImplicationViewModel(
                    ""));
            implications.Add(
                new ImplicationViewModel(
                    "• To reconnect the sensor after the baud rate change. You also have to change the baud rate of the CAN interface to the correct baud rate.\n " +
                    "This can be done in the Info page of the CAN channel."));
            implications.Add(
                new ImplicationViewModel(
                    ""));
            implications.Add(
                new ImplicationViewModel(
                    "• To be able to set the baud rate the parameter \"Bus Speed Inherit\" will be disabled"));
        }
        else
        {
            ImplicationTitle = "Please note";
            implications.Add(new ImplicationViewModel("No changes."));
        }

        // The collection is replaced wholesale: old entries are cleared and the freshly built list
        // is added as one range, not merged.
        Implications.Clear();
        Implications.AddRange(implications);
    }
}
