/*
 * Offers data restore as an about-dialog tab at SortingIndex 8, listing restorers that are
 * resolved only when DataRestorers is first read. Restoring asks for confirmation, disables
 * further restores and shows a busy indicator while the chosen restorer resets. It then requests a
 * shutdown with restart. A failed reset is logged and shown, and no restart is requested.
 */
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.DefaultData;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.Services.BusyIndicator;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Ui.ViewModels;

public sealed class DataRestoreViewModel : PropertyChangedBase, IAboutDialogItem
{
    private static readonly ILogger Logger = Common.Logging.Logger<DataRestoreViewModel>.Create();

    private readonly IBusyIndicatorService _busyIndicatorService;
    private readonly ICoreServices _coreServices;
    private readonly Lazy<IEnumerable<IDataRestorer>> _dataRestorers;
    private bool _canRestore = true;

    public DataRestoreViewModel(ICoreServices coreServices, IBusyIndicatorService busyIndicatorService, Lazy<IEnumerable<IDataRestorer>> dataRestorers)
    {
        _coreServices = coreServices;
        _busyIndicatorService = busyIndicatorService;
        _dataRestorers = dataRestorers;
    }

    /// <summary>
    /// Reading this forces the Lazy, so the restorers are created on first access and reused
    /// afterwards.
    /// </summary>
    public IEnumerable<IDataRestorer> DataRestorers => _dataRestorers.Value;

    public string DisplayName => "Data Restore";

    public bool CanRestore
    {
        get => _canRestore;
        // Set raises PropertyChanged only when the value actually differs.
        set => Set(ref _canRestore, value);
    }

    public int SortingIndex => 8;

    public async Task Restore(IDataRestorer dataRestorer)
    {
        var messageDialog = new DialogViewModel("Attention", "Restoring deletes associated files and cannot be undone.\nThe application will close and restart after data restore.\nContinue?",
            DialogSize.Small, DefaultButtons.YesAndNo);
        await _coreServices.WindowManager.ShowDialogAsync(messageDialog);
        if (messageDialog.Result != true)
        {
            return;
        }

        CanRestore = false;
        try
        {
            _busyIndicatorService.ShowBusyIndicator();
            Logger.Info("Restoring " + dataRestorer.Name);
            // With CancellationToken.None, a started reset cannot be cancelled from here.
            await dataRestorer.Reset(CancellationToken.None);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error restoring " + dataRestorer.Name);
            messageDialog = new DialogViewModel("Error", "There was an error during data restore:\n" + ex.Message);
            await _coreServices.WindowManager.ShowDialogAsync(messageDialog);
            // The finally block runs after this return, so the busy indicator stays up until the
            // error dialog closes, and only then is CanRestore enabled again.
            return;
        }
        finally
        {
            _busyIndicatorService.HideBusyIndicator();
            CanRestore = true;
        }

        // Reached only on success, after the finally block has hidden the indicator.
        await _coreServices.EventAggregator.PublishOnCurrentThreadAsync(new RequestShutdownEvent { Restart = true });
    }
}
