/*
 * Shows a device parameter's value editor on a dashboard tile and lets the user commit or cancel
 * edits to it. Activate hands InitSource to WhenOnline, and InitSource finds a parameter source,
 * either directly or behind a signal source, and takes the editor from its table item. For items
 * with a value editor it also sets up commit and cancel commands and, when the editor is not a
 * ValueEditorViewModel, a copy-to-clipboard button. A read-write parameter whose editor starts out
 * locally changed or empty stays disabled until the editor reports SyncWithDevice. A commit runs
 * on a background task that validates, downloads, shows progress, warns on error and then
 * refreshes the parameter.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Ralrarex.Common.Communication.Commands;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter;

/// <summary>
/// Registers this view model as the indicator for each listed parameter and process-data type.
/// </summary>
[Indicator(typeof(IIoddParameter), true)]
[Indicator(typeof(IReadOnlyIoddParameter), true)]
[Indicator(typeof(IBooleanReadOnlyIoddParameter), true)]
[Indicator(typeof(PdoInt), true)]
[Indicator(typeof(PdoUInt), true)]
[Indicator(typeof(PdoFloat), true)]
[Indicator(typeof(NumericPdoWithSubstituteValues), true)]
[DisplayName("Parameter indicator")]
public class IoddParameterIndicatorViewModel : IndicatorViewModel<object, IoddParameterIndicatorConfigurationViewModel>, IHaveTaskProgressIndicator, IHaveCopyValueToClipboardButton
{
    private readonly IClipboard _clipboard;
    private bool _isEnabled = true;
    /// <summary>
    /// Set by InitSource only for items with a value editor; while null, CancelEdit and CommitEdit
    /// do nothing.
    /// </summary>
    private Func<Task>? _cancelEditFunc;
    private Func<Task>? _commitEditFunc;
    private CopyValueToClipboardButtonViewModel? _copyValueToClipboardButtonViewModel;
    private object? _valueEditor;
    public TaskProgressIndicatorViewModel TaskProgressIndicator { get; } = new(true, 1000);
    
    public IoddParameterIndicatorViewModel(IndicatorConstructionParameters parameters) : base(parameters)
    {
        _clipboard = parameters.Clipboard;
    }
    
    public object? ValueEditor
    {
        get => _valueEditor;
        set => Set(ref _valueEditor, value);
    }

    public ICommand? CommitEditCommand { get; set; }
    public ICommand? CancelEditCommand { get; set; }

    public bool IsEnabled
    {
        get => _isEnabled;
        set => Set(ref _isEnabled, value);
    }

    /// <summary>
    /// Null when ValueEditor is not a ValueViewModel, for example after DeInitSource.
    /// </summary>
    public string? DisplayedValue => (ValueEditor as ValueViewModel)?.DisplayedValue;
    public CopyValueToClipboardButtonViewModel? CopyValueToClipboardButtonViewModel
    {
        get => _copyValueToClipboardButtonViewModel;
        private set => Set(ref _copyValueToClipboardButtonViewModel, value);
    }
    /// <summary>
    /// Overridden to false; source setup happens in Activate through WhenOnline instead.
    /// </summary>
    protected override bool InitSourceObservationOnActivate => false;

    public async Task CommitEdit()
    {
        if (_commitEditFunc != null)
        {
            await _commitEditFunc();
        }
    }

    public async Task CancelEdit()
    {
        if (_cancelEditFunc != null)
        {
            await _cancelEditFunc();
        }
    }

    public override void Activate()
    {
        base.Activate();

        WhenOnline(InitSource);
    }

    public override void Deactivate()
    {
        // Clears the editor, commands and copy button before the base deactivation runs.
        DeInitSource();

        base.Deactivate();
    }

    /// <summary>
    /// Left empty, so value changes get no handling here; what is shown comes from the bound
    /// ValueEditor.
    /// </summary>
    protected override void OnSourceValueChanged(bool valueChanged)
    {
    }

    private void InitSource()
    {
        // Returns before DeInitSource, so when no parameter source is found, any editor bound
        // earlier stays in place.
        if (!TryGetParameterContentSource(out var parameterContentSource))
        {
            return;
           
        }
        DeInitSource();

        // A button item only exposes its editor: no commands, copy button or enable gating are set
        // up for it.
        if (parameterContentSource.TableItem is ButtonViewModel buttonViewModel)
        {
            ValueEditor = buttonViewModel.ValueEditor;
        }
        else if (parameterContentSource.TableItem is IHaveValueEditor parameter)
        {
            ValueEditor = parameter.ValueEditor;

            var state = parameter.ValueEditor.State;
            // The "or" pattern applies to state alone: read-write and LocallyChanged disables,
            // read-write and Empty disables, read-only never does.
            if (IsReadWrite(parameterContentSource) && state is ItemState.LocallyChanged or ItemState.Empty)
            {
                DisableUntilSyncWithDevice(parameter);
            }
            
            // The lambdas capture this parameter, so commands always act on the item found in this
            // call.
            _commitEditFunc = () => CommitEditInternal(parameter);
            // The returned task is discarded, so the command runs fire-and-forget.
            CommitEditCommand = new DelegateCommand(() => _ = CommitEdit());
            _cancelEditFunc = async () => await CancelEditInternal();
            CancelEditCommand = new DelegateCommand(() => _ = CancelEdit());

            // The copy button reads DisplayedValue each time it is used, not once here.
            CopyValueToClipboardButtonViewModel = (ValueEditor is ValueEditorViewModel)
                ? null
                : new CopyValueToClipboardButtonViewModel(_clipboard, () => DisplayedValue);
        }
        else
        {
            ValueEditor = null;
        }
    }

    private void DeInitSource()
    {
        CopyValueToClipboardButtonViewModel = null;
        CommitEditCommand = null;
        CancelEditCommand = null;
        ValueEditor = null;
    }

    private bool TryGetParameterContentSource(out IParameterContentSource? parameterContentSource)
    {
        // A direct parameter source wins; otherwise a signal source's ReplacedSource is used if it
        // is a parameter source.
        if (TileContentSource is IParameterContentSource source)
        {
            parameterContentSource = source;
            return true;
        } 
        if (TileContentSource is ISignalContentSource signalContentSource 
            && signalContentSource.ReplacedSource is IParameterContentSource replacedSource)
        {
            parameterContentSource = replacedSource;
            return true;
        }

        parameterContentSource = null;
        return false;
    }

    private void DisableUntilSyncWithDevice(IHaveValueEditor parameter)
    {
        IsEnabled = false;
        // Stays disabled until HandleValueEditorStateChange sees the editor reach SyncWithDevice.
        parameter.ValueEditor.PropertyChanged += HandleValueEditorStateChange;
    }

    private void HandleValueEditorStateChange(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Ignores other properties and states; after the first SyncWithDevice it unsubscribes, so
        // it re-enables only once.
        if (e.PropertyName != nameof(ValueViewModel.State) || sender is not ValueViewModel { State: ItemState.SyncWithDevice } editor)
        {
            return;
        }

        IsEnabled = true;
        editor.PropertyChanged -= HandleValueEditorStateChange;
    }


    private async Task CancelEditInternal()
    {
        if (ValueEditor is ValueEditorViewModel editor)
        {
            // Undo runs on a thread-pool thread.
            await Task.Run(editor.Undo);
        }
    }

    private async Task CommitEditInternal(IHaveValueEditor parameter)
    {
        // Only a ValueEditorViewModel can hold a pending edit; any other editor has nothing to
        // commit.
        if (ValueEditor is not ValueEditorViewModel editor)
        {
            return;
        }
        await Task.Run(async () =>
        {
            if (ValueEditor is ComboBoxViewModel)
            {
                // Gives a combo box up to 100 ms to enter LocallyChanged; on timeout SpinUntil
                // returns false and the checks below run anyway.
                SpinWait.SpinUntil(() => editor.State == ItemState.LocallyChanged, TimeSpan.FromMilliseconds(100));
            }

            string? setValue;
            
            // A non-null entry for DisplayedValue in the editor's indexer counts as invalid input:
            // the edit is undone and nothing is sent.
            if (editor[nameof(ValueViewModel.DisplayedValue)] != null)
            {
                editor.Undo();
                return;
            }
            // An unchanged value is not downloaded.
            if (editor.State != ItemState.LocallyChanged)
            {
                return;
            }

            // Kept before Download so the warning can name the value that was attempted.
            setValue = editor.DisplayedValue;
            IsEnabled = false;
            TaskProgressIndicator.State = TaskProgressIndicatorViewModel.StateEnum.InProgress;
            // Runs on this background thread; its outcome is read afterwards from editor.State,
            // where Error means the device refused the value.
            parameter.Download();
            TaskProgressIndicator.State = (editor.State == ItemState.Error)
                ? TaskProgressIndicatorViewModel.StateEnum.Failed
                : TaskProgressIndicatorViewModel.StateEnum.Successful;

            if (editor.State == ItemState.Error)
            {
                NotificationService.NotifyWarning("Parameter value not accepted",
                    $"Error setting \"{(parameter as ITabItem)?.DisplayName}\" to \"{setValue}\". {editor.StateDescription}",
                    new DisplayOptions(DisplayDuration.For30Seconds));
            }

            // Re-reads the parameter after success or failure, then re-enables the indicator in
            // both cases.
            await parameter.UpdateAsync();
            IsEnabled = true;
        });
    }
    private static bool IsReadWrite(IParameterContentSource ioddParameterContentSource)
    {
        // Only ReadWrite returns true; any other access value skips the disable-until-sync step.
        return ioddParameterContentSource.GetMetaDataValue<AccessMetaData, Access>() == Access.ReadWrite;
    }
}
