/*
 * Delays building a sensor document's components until a pre-initialization task reports that it
 * has finished. The task is created once per set of components, by default from the parameter
 * collection that the subclass sets up. If the task has already finished, composition runs at
 * once. Otherwise a busy indicator is shown, and when the wait completes, the indicator is removed
 * on the UI thread and the base composition runs, unless the task's token has been cancelled.
 * Disposing the components disposes and drops the task, so the next composition starts a new one.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Caliburn.Micro;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Visuals.SensorPlugin.Docs;

public abstract class ShowWhenAllReadDocBaseViewModel<TDeviceModel>(
    IDeviceModelManager deviceModelManager) : DeviceDocBaseViewModel<TDeviceModel>(deviceModelManager)
    where TDeviceModel : class, IDeviceModel
{
    /// <summary>
    /// Indicator shown while composition is deferred; it is removed and disposed once the wait
    /// completes.
    /// </summary>
    private DeviceDocBusyIndicatorViewModel _busyIndicatorViewModel;
    /// <summary>
    /// Set by SetupRelevantParameterCollection and set back to null on dispose and before each new
    /// setup.
    /// </summary>
    protected ParameterCollection _parameterCollection;

    /*
     * Optionally can be set to avoid "SetupRelevantParameterCollection" method
     * after component has been disposed and recreated to a freshly initialized parameter collection.
     * <see cref="CreatePreInitTask" for more details.
     */
    private IPreInitializationTask _preInitTask;

    public override void Dispose()
    {
        CleanUpParameters();
        base.Dispose();
    }

    /// <summary>
    /// The task is reused until DisposeDeviceDocComponents drops it, so a later composition for the
    /// same components does not wait again.
    /// </summary>
    protected override void InitializeAndComposeDeviceDocComponents()
    {
        if (_preInitTask == null)
        {
            _preInitTask = CreatePreInitTask();
        }

        if (_preInitTask.InitializationFinished)
        {
            base.InitializeAndComposeDeviceDocComponents();
            return;
        }

        Defer(base.InitializeAndComposeDeviceDocComponents);
    }

    /// <summary>
    /// Will update the parameters for the currently selected sensor.
    /// </summary>
    protected virtual IPreInitializationTask CreatePreInitTask()
    {
        CleanUpParameters();
        SetupRelevantParameterCollection();
        return new WaitForParameterInitializedTask(_parameterCollection.Parameters);
    }

    /// <summary>
    /// The task is disposed and dropped before the components, so the next composition creates a
    /// fresh one.
    /// </summary>
    protected override void DisposeDeviceDocComponents()
    {
        _preInitTask?.Dispose();
        _preInitTask = null;
        base.DisposeDeviceDocComponents();
    }

    protected virtual string GetAdditionalBusyIndicatorText()
    {
        return string.Empty;
    }

    /// <summary>
    /// Receives the continuation that removes the indicator and composes; the default ignores it.
    /// </summary>
    protected virtual void OnDeferred(Task task)
    {
    }

    protected abstract void SetupRelevantParameterCollection();

    #region Helper methods

    private void CleanUpParameters()
    {
        _parameterCollection = null;
    }

    private void Defer(Action action)
    {
        _busyIndicatorViewModel = new DeviceDocBusyIndicatorViewModel();
        _busyIndicatorViewModel.AdditionalInformation = GetAdditionalBusyIndicatorText();
        AddDeviceDocComponent(_busyIndicatorViewModel);

        // The token is captured from this task, so a task created later does not affect this
        // continuation.
        var cancellationToken = _preInitTask.CancellationToken;
        var onInitializationFinishedTask = _preInitTask
                .Wait()
                .ContinueWith(_ => RemoveBusyIndicatorAndInvoke(cancellationToken, action), cancellationToken);

        OnDeferred(onInitializationFinishedTask);
    }

    private void RemoveBusyIndicatorAndInvoke(CancellationToken cancellationToken, Action action)
    {
        // Posted to the UI thread without waiting. The token is checked again there because
        // cancellation can happen after the continuation has started.
        Execute.BeginOnUIThread(() =>
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            DeviceDocComponents.Remove(_busyIndicatorViewModel);
            _busyIndicatorViewModel.Dispose();
            action();
        });
    }

    #endregion
}
