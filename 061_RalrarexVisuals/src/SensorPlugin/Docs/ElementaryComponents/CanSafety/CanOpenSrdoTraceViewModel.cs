/*
 * Shows a live list of SRDO entries taken from an assigned service and refreshes each entry's view
 * model every 50 ms on the dispatcher. AssignService has to come before Activate, because Activate
 * returns without doing anything when no service is set. Otherwise Activate builds one
 * SrdoViewModel per service entry and starts the timer. Deactivate stops the timer and disposes
 * and clears the entries. Dispose also detaches the tick handler and drops the timer.
 */
using Ralrarex.Common.Devices.CanOpen.Safety;
using Ralrarex.Common.Utils;
using Caliburn.Micro;
using System;
using System.Collections.ObjectModel;
using System.Windows.Threading;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.CanSafety;

public class CanOpenSrdoTraceViewModel : PropertyChangedBase, IDeviceDocComponent
{
    /// <summary>
    /// Refresh period in milliseconds; the DispatcherTimer raises Tick on the dispatcher it belongs
    /// to, so Refresh runs on that thread.
    /// </summary>
    private const double UpdateTimeMs = 50;

    private DispatcherTimer _dispatcherTimer;
    private ISrdoService _srdoService;

    public ObservableCollection<SrdoViewModel> Srdos { get; set; } = new ObservableCollection<SrdoViewModel>();

    public CanOpenSrdoTraceViewModel()
    {
        InitializeUpdateUiTimer();
    }

    public void Dispose()
    {
        Srdos.DisposeItems();

        _dispatcherTimer.Tick -= DispatcherTimer_OnTick;
        _dispatcherTimer.Stop();
        _dispatcherTimer = null;
    }

    public void AssignService(ISrdoService srdoService)
    {
        _srdoService = srdoService;
    }

    public void Activate()
    {
        if (_srdoService == null)
            return;

        foreach (var srdo in _srdoService.Srdos)
            Srdos.Add(new SrdoViewModel(srdo));

        _dispatcherTimer.Start();
    }

    public void Deactivate()
    {
        if (_srdoService == null)
            return;

        _dispatcherTimer.Stop();

        foreach (var srdo in Srdos)
            srdo.Dispose();

        Srdos.Clear();
    }

    private void InitializeUpdateUiTimer()
    {
        _dispatcherTimer = new DispatcherTimer(DispatcherPriority.Normal)
        {
            Interval = TimeSpan.FromMilliseconds(UpdateTimeMs),
        };
        _dispatcherTimer.Tick += DispatcherTimer_OnTick;
        _dispatcherTimer.Start();
    }

    /// <summary>
    /// The timer is stopped while the entries refresh so that a slow pass does not overlap the next
    /// one; the interval counts from the end of the pass.
    /// </summary>
    private void DispatcherTimer_OnTick(object sender, EventArgs e)
    {
        _dispatcherTimer.Stop();

        foreach (var srdo in Srdos)
        {
            srdo.Refresh();
        }

        _dispatcherTimer.Start();
    }
}
