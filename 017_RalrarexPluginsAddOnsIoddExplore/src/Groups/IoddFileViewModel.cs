/*
 * A side panel for the IODD details document that offers export, open location, show XML and
 * remove for the IODD of the current item. UpdateCurrentItem takes that IODD from
 * IoddEntryViewModel items and clears it for other items, and each action reads it. Removing stays
 * disabled, and the loading text keeps its default Visible value, until the manager reports it has
 * loaded. This is checked once in the constructor and again on each IoddsLoadedEvent delivered on
 * the UI thread.
 */
using Ralrarex.Common.Communication.Commands;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.IoddExplorer.Docs;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups;

public class IoddFileViewModel : GroupContentViewModelBase, IHandle<IoddsLoadedEvent>
{
    private readonly IIoddManager _ioddManager;
    private readonly IPathConfiguration _paths;
    private readonly IWindowManager _windowManager;
    private Iodd? _iodd;
    private bool _isRemoveEnabled;
    private Visibility _loadingTextVisibility;

    public IoddFileViewModel(
        IPathConfiguration paths,
        IIoddManager ioddManager,
        IWindowManager windowManager,
        IEventAggregator eventAggregator)
    {
        _paths = paths ?? throw new ArgumentNullException(nameof(paths));
        _ioddManager = ioddManager ?? throw new ArgumentNullException(nameof(ioddManager));
        _windowManager = windowManager ?? throw new ArgumentNullException(nameof(windowManager));

        // A null aggregator is tolerated; then only the constructor check below can enable
        // removal.
        eventAggregator?.SubscribeOnUIThread(this);

        // Covers loading that finished before this instance subscribed, whose event it would never
        // receive.
        if (_ioddManager.HasLoaded)
        {
            EnableIoddRemoveButton();
        }
    }

    public override string DisplayName => "IODD File";

    public override int SortingIndex => 1;

    /// <summary>
    /// Each read of these properties creates a new DelegateCommand around the same handler.
    /// </summary>
    public ICommand Export => new DelegateCommand(OnExport);

    public ICommand OpenLocation => new DelegateCommand(OnOpenLocation);

    public ICommand ShowXml => new DelegateCommand(OnShowXml);

    public ICommand Remove => new DelegateCommand(OnRemove);

    public bool IsRemoveEnabled
    {
        get => _isRemoveEnabled;
        set => Set(ref _isRemoveEnabled, value);
    }

    public Visibility LoadingTextVisibility
    {
        get => _loadingTextVisibility;
        set => Set(ref _loadingTextVisibility, value);
    }

    public Task HandleAsync(IoddsLoadedEvent message, CancellationToken cancellationToken)
    {
        // The async interface method only forwards to the synchronous Handle, which re-enables
        // removal on every load event.
        Handle(message);
        return Task.CompletedTask;
    }

    public void Handle(IoddsLoadedEvent message)
    {
        EnableIoddRemoveButton();
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is IoddDetailsDocViewModel;
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);
        _iodd = item is IoddEntryViewModel ioddEntryViewModel
            ? ioddEntryViewModel.IoddIndexInfo.Iodd
            : null;

        // Re-raises change notifications so every bound property reflects the new IODD.
        Refresh();
    }

    private void EnableIoddRemoveButton()
    {
        IsRemoveEnabled = true;
        LoadingTextVisibility = Visibility.Collapsed;
    }

    private void OnOpenLocation()
    {
        _iodd?.OpenPathInFileManager();
    }

    private void OnShowXml()
    {
        _iodd?.OpenIoddInEditor(_paths);
    }

    /// <summary>
    /// Copies the file to a chosen folder and, on a non-null copy, offers to open Explorer with the
    /// copy selected. Any exception thrown inside the try ends in an error dialog rather than
    /// escaping this async void handler.
    /// </summary>
    private async void OnExport()
    {
        var fileSystemDialog = new FileSystemDialog();
        if (!fileSystemDialog.OpenSelectFolder(false))
        {
            return;
        }

        try
        {
            var copy = _iodd!.CopyToDirectory(fileSystemDialog.Result);
            if (copy is not null)
            {
                var message = $"IODD {_iodd.PhysicalFileName} was exported to {fileSystemDialog.Result}\n\nDo you want to open the export location?";
                var dialogResult = await _windowManager.ShowDialogAsync(
                    new DialogViewModel(
                        "Info",
                        message,
                        DialogSize.Medium,
                        DefaultButtons.YesAndNo));

                if (dialogResult ?? false)
                {
                    SystemApps.OpenInWindowsExplorer(copy.DirectoryName, copy.Name);
                }
            }
        }
        catch (Exception ex)
        {
            await _windowManager.ShowDialogAsync(new DialogViewModel("Error", "IODD export failed: " + ex.Message, DialogSize.Small, DefaultButtons.Ok));
        }
    }

    /// <summary>
    /// Confirms with the file name before removal. It does nothing when no IODD is selected.
    /// </summary>
    private async void OnRemove()
    {
        if (_iodd is null)
        {
            return;
        }

        var physicalFileName = _iodd.PhysicalFileName;

        var messageBoxResult = await _windowManager.ShowDialogAsync(
            new DialogViewModel(
                "Info",
                "Removing the IODD:\n\n" + physicalFileName,
                DialogSize.Small,
                DefaultButtons.RemoveAndCancel));

        // Only an explicit "true" goes ahead, so a null dialog result cancels the
        // removal.
        if (messageBoxResult != true)
        {
            return;
        }

        _ioddManager.RemoveIodd(_iodd, true);
    }
}
